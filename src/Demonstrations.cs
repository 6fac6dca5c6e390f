using System;
using System.Drawing;
using System.Windows.Forms;
using KineticaRT.Channels;

namespace KineticaRT.Demonstrations
{
 /// <summary>The window of a demonstration program, with information areas
 /// that can be hidden.</summary>
 public class DemoForm : Form
 {
 /// <summary>Whether the information areas are shown.</summary>
 protected bool bDisplayInfo = true;
 private Size shownSize;
//============================================================================

/// <summary>Lay out the controls when the window size changes.</summary>
protected virtual void Demo_Resize( object sender, EventArgs e ){}
//----------------------------------------------------------------------------

/// <summary>Change the label of the information button.</summary>
protected virtual void UpdateInformationButtonLabels( string label,
                                                      Button button )
{
button.Text = label;
}
//----------------------------------------------------------------------------

/// <summary>Show or hide the information area, shrinking the window to its
/// minimum size while it is hidden.</summary>
protected void HideShowInfoArea( bool show, Button button )
{
bDisplayInfo = show;
if( show )
 {
 UpdateInformationButtonLabels( "Hide Info", button );
 Size = shownSize;
 }
else
 {
 UpdateInformationButtonLabels( "Show Info", button );
 shownSize = Size;
 Size = MinimumSize;
 }
}
//----------------------------------------------------------------------------

/// <summary>Give a control the location and size of another.</summary>
protected void MatchControlAspect( Control control, Control model )
{
control.Location = model.Location;
control.Size = model.Size;
}
//----------------------------------------------------------------------------

/// <summary>List the functions of the selected group and select the
/// first.</summary>
protected void selectExprFunctionGroup( ExpressionFunction[] functions,
                                        ListBox groups, ListBox list )
{
list.Items.Clear();
foreach( ExpressionFunction function in functions )
 if( function.Group == groups.SelectedItem.ToString() )
  list.Items.Add( function );
list.SelectedIndex = 0;
}
//----------------------------------------------------------------------------

/// <summary>Put the text at the caret of the expression.</summary>
protected void AddFunctionToExpr( string text, TextBox expression )
{
expression.SelectedText = text;
expression.Focus();
}
}
//============================================================================

 /// <summary>A borderless window shown while a program starts.</summary>
 public class SplashForm : Form
 {
//============================================================================

/// <summary>Creates the window outside the taskbar.</summary>
public SplashForm()
{
FormBorderStyle = FormBorderStyle.None;
ShowInTaskbar = false;
StartPosition = FormStartPosition.Manual;
}
}
}
