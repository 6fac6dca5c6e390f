using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using KineticaRT;
using KineticaRT.Values;
using KineticaRT.Channels;
using KineticaRT.Controls;
using KineticaRT.Servers.Simulate;
using KineticaRT.Demonstrations;

namespace KineticaRT.Logic.Channels.Demonstration
{
 /// <summary>Demonstration program for the Channels package.</summary>
 public partial class ChannelsDemo : DemoForm
 {
//============================================================================

[STAThread] static void Main()
{
context = new ApplicationContext();
Application.Idle += new EventHandler( AppIdle );
splashForm = new SplashForm();
// The splash is shown at 1x1 first and only then sized to its first child control, so it never
// appears at its full size before being centered.
splashForm.Size = new Size( 1, 1 );
splashForm.Show();
// Controls[0] must exist when this runs; the splash window takes the size of its first child
// control.
splashForm.Size = splashForm.Controls[0].Size;
Screen sc = Screen.FromControl( splashForm );
// Centering adds the working area's Left and Top, so the splash is centered on its own screen.
splashForm.Left = sc.WorkingArea.Left +sc.WorkingArea.Width /2 -splashForm.Width /2;
splashForm.Top = sc.WorkingArea.Top +sc.WorkingArea.Height/2 -splashForm.Height/2;
// The application runs on the context rather than on a form, so the splash can close without
// ending the program; the main form is attached later in AppIdle.
Application.Run( context );
}
//----------------------------------------------------------------------------

static void AppIdle( object sender, EventArgs e )
{
if( context.MainForm == null )
 {
 // Idle fires repeatedly, so the handler unsubscribes first; the MainForm null check also keeps a
 // second pass from creating another window.
 Application.Idle -= new EventHandler( AppIdle );
 int tick = Environment.TickCount;
 // Construction and Show run on the UI thread while the splash is displayed, so the splash does
 // not repaint during this time.
 context.MainForm = new ChannelsDemo();
 context.MainForm.Show();
 // The splash stays up at least 2000 ms in total counting the time spent building the main form;
 // for example, if construction took 1500 ms the thread sleeps another 500 ms, and if it took
 // longer than 2000 ms there is no sleep.
 int delay = 2000 -( Environment.TickCount -tick );
 if( delay > 0 )
  Thread.Sleep( delay );
 splashForm.Close();
 splashForm = null;
 }
}
//----------------------------------------------------------------------------

private void cmdClose_Click( object sender, EventArgs e )
{
Close();
}
//----------------------------------------------------------------------------

private void ChannelsDemo_Closing( object sender, CancelEventArgs e )
{
channelsConfig = null;
}
//============================================================================
// Widow and control behavior methods.
//============================================================================

/// <summary>
/// Resize the tab and related controls when the demo window size changes.
/// </summary>
protected override void Demo_Resize( object sender, EventArgs e )
{
// With the information area hidden the window height is pinned to its minimum, so only the width
// can actually change.
if( !bDisplayInfo )
 Height = MinimumSize.Height;

tabControl.Width = Width -25;
tabControl.Height = Height -55 -cmdClose.Height;
cmdClose.Left = tabControl.Left +tabControl.Width -cmdClose.Width;
cmdClose.Top = tabControl.Top +tabControl.Height +10;
// do not go any further if the user collapsed the window too much
if( tabControl.Width <= groupVariablesInfo.Left )
 return;

groupVariablesInfo.Top = 8;
groupVariablesInfo.Left = 368;
// The 15 pixel right margin and 35 pixel bottom margin leave room for the tab's border and header;
// for example, a 900 pixel wide tab gives a group 900 - 368 - 15 = 517 pixels wide.
groupVariablesInfo.Width = tabControl.Width -groupVariablesInfo.Left -15;
groupVariablesInfo.Height = tabControl.Height -groupVariablesInfo.Top -35;
browseVariablesInfo.Width = groupVariablesInfo.Width -15;
browseVariablesInfo.Height = groupVariablesInfo.Height -25;

// Match the size of the information area on each tab with the one
// for the Variables tab.
MatchControlAspect( groupExpressionsInfo, groupVariablesInfo );
// Every other tab copies the Variables tab's geometry, so only the Variables group and browser
// have to be laid out here.
MatchControlAspect( browseExpressionsInfo, browseVariablesInfo );
MatchControlAspect( groupLinksInfo, groupVariablesInfo );
MatchControlAspect( browseLinksInfo, browseVariablesInfo );
MatchControlAspect( groupDateTimeInfo, groupVariablesInfo );
MatchControlAspect( browseDateTimeInfo, browseVariablesInfo );
}
//----------------------------------------------------------------------------

/// <summary>Change the label of all information buttons.</summary>
/// <param name='label'>The new text for all information buttons.</param>
/// <param name='button'>Unused.</param>
protected override void UpdateInformationButtonLabels( string label,
                                                       Button button )
{
cmdShowVariablesInfo.Text = label;
cmdShowExpressionsInfo.Text = label;
cmdShowLinksInfo.Text = label;
cmdShowDateTimeInfo.Text = label;
}
//----------------------------------------------------------------------------

/// <summary>
/// Show/hide the information on the active tab and update the button label.
/// </summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void cmdShowInfo_Click( object sender, EventArgs e )
{
Button info = (Button) sender;
// bDisplayInfo is shared by all tabs, so this toggles the information area everywhere, not only on
// the tab whose button was clicked.
HideShowInfoArea( !bDisplayInfo, info );
}
//----------------------------------------------------------------------------

/// <summary>Change the displayed date time format.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setDateTimeFormat( object sender, EventArgs e )
{
RadioButton radio = (RadioButton) sender;
// CheckedChanged fires for the radio being cleared as well as for the one being set; only the
// newly checked radio updates the format.
if( !radio.Checked )
 return;

Now now = (Now) channelsConfig.Children.GetObject( "Now" );
if( radio.Tag.ToString() == "Custom" )
 {
 txtCustomDateTime.Enabled = true;
 // Passing nulls is fine here because the text handler reads the text box directly and never uses
 // its arguments.
 txtCustomDateTime_TextChanged( null, null );
 }
else
 {
 txtCustomDateTime.Enabled = false;
 // Each radio's Tag holds the date format string that is applied, except for the "Custom" radio.
 now.Format = radio.Tag.ToString();
 }
}
//============================================================================
// Expression tab control event handling methods.
//============================================================================

/// <summary>Filter thhe functions associated with selection group.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void lstExpressionFunctiongroups_SelectedIndexChanged( object sender,
                                                               EventArgs e )
{
selectExprFunctionGroup( functions, lstExpressionFunctiongroups,
                         lstExpressionFunctions );
}
//----------------------------------------------------------------------------

/// <summary>Update the description and units of either a channel
/// object or a variable or expression objects.</summary>
/// <param name='channel'>The channel to be displayed.</param>
/// <param name='control'>The parent control of the description and units
/// labels.</param>
private void updateDisplay( Channel channel, Control control )
{
Label descriptionLabel = null;
Label unitsLabel = null;

// The configuration is reconnected before the labels are read, so they show the values after the
// property change that triggered this call.
channelsConfig.Connect();
// The control's Tag chooses which labels to update; a Tag that matches no case leaves both labels
// null and nothing is displayed.
switch( control.Tag.ToString() )
 {
 case "NumericVariable":
 descriptionLabel = lblNumericVarDesc;
 unitsLabel = lblNumericVarUnits;
 break;
 case "BooleanVariable":
 descriptionLabel = lblBooleanVariableDesc;
 break;
 case "TextVariable":
 descriptionLabel = lblTextVariableDesc;
 break;
 case "NumericExpression":
 descriptionLabel = lblNumericExprDesc;
 unitsLabel = lblNumericExpressionUnits;
 break;
 case "BooleanExpression":
 descriptionLabel = lblBooleanExprDesc;
 break;
 case "TextExpression":
 descriptionLabel = lblTextExprDesc;
 break;
 case "NumericLink":
 descriptionLabel = lblNumericLinkDesc;
 unitsLabel = lblNumericLinkUnits;
 break;
 case "BooleanLink":
 descriptionLabel = lblBooleanLinkDesc;
 break;
 case "TextLink":
 descriptionLabel = lblTextLinkDesc;
 break;
 }

if( descriptionLabel != null )
 {
 // Only the immediate base type's name is compared, so a channel class that derives from
 // NumericChannel, TextChannel or BooleanChannel through an intermediate class matches none of
 // these branches and the label keeps its old text.
 if( channel.GetType().BaseType.Name == "NumericChannel" )
  {
  descriptionLabel.Text = channel.Description;
  }
 else
  if( channel.GetType().BaseType.Name == "TextChannel" )
   {
   descriptionLabel.Text = channel.Description;
   }
  else
   if( channel.GetType().BaseType.Name == "BooleanChannel" )
    {
    descriptionLabel.Text = channel.Description;
    }
 }

// The units label is filled only for numeric kinds; boolean and text cases never set unitsLabel.
if( unitsLabel != null )
 if( channel.GetType().BaseType.Name == "NumericChannel" ||
     channel.GetType().BaseType.Name == "NumericVariable" )
  {
  unitsLabel.Text = ( (NumericChannel) channel ).Units;
  }
}
//----------------------------------------------------------------------------

/// <summary>Change the displayed date current date and time format.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void txtCustomDateTime_TextChanged( object sender, EventArgs e )
{
Now now = (Now) channelsConfig.Children.GetObject( "Now" );
now.Format = txtCustomDateTime.Text;
}
//----------------------------------------------------------------------------

/// <summary>Change the channel description.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setNumericDescription( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
NumericChannel channel = (NumericChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
channel.Description = textbox.Text;
updateDisplay( channel, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change the channel description.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setBooleanDescription( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
BooleanChannel channel = (BooleanChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
channel.Description = textbox.Text;
updateDisplay( channel, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change the channel description.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setTextDescription( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
TextChannel channel = (TextChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
channel.Description = textbox.Text;
updateDisplay( channel, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change the channel tooltip text.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setNumericToolTipText( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
NumericChannel channel = (NumericChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
channel.ToolTip = textbox.Text;
updateDisplay( channel, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change the channel tooltip text.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setBooleanToolTipText( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
BooleanChannel channel = (BooleanChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
channel.ToolTip = textbox.Text;
updateDisplay( channel, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change the channel tooltip text.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setTextToolTipText( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
TextChannel channel = (TextChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
channel.ToolTip = textbox.Text;
updateDisplay( channel, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change the Minimum property for some variables.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setMinimum( object sender, EventArgs e )
{
try
 {
 // Get the variable and set its minimum.
 TextBox ctrl = (TextBox) sender;
 NumericChannel variable = (NumericChannel)
   channelsConfig.Children.GetObject( ctrl.Tag.ToString() );
 // Double.Parse uses the current culture, so the decimal separator the user must type depends on
 // the system settings. An empty or partial entry throws FormatException, which is ignored, so the
 // previous minimum stays in place until the text parses.
 variable.Minimum = Double.Parse( ctrl.Text );

 // If the channel whose data is being entered in the variable is the Noise
 // simulation the update also its range and controls.
 if( ctrl == txtNumericVarMin )
  {
  Noise noise = (Noise) channelsConfig.Children.GetObject( "Noise" );
  noise.Minimum = Double.Parse( ctrl.Text );
  }
 }
catch( FormatException ){}
}
//----------------------------------------------------------------------------

/// <summary>Change the Maximum property for some variables.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setMaximum( object sender, EventArgs e )
{
try
 {
 // Get the variable and set its maximum.
 TextBox ctrl = (TextBox) sender;
 NumericChannel variable = (NumericChannel)
   channelsConfig.Children.GetObject( ctrl.Tag.ToString() );
 // As with the minimum, text that does not parse leaves the previous maximum unchanged.
 variable.Maximum = Double.Parse( ctrl.Text );

 // If the channel whose data is being entered in the variable is the Noise
 // simulation the update also its range and controls.
 if( ctrl == txtNumericVarMax )
  {
  Noise noise = (Noise) channelsConfig.Children.GetObject( "Noise" );
  noise.Maximum = Double.Parse( ctrl.Text );
  }
 }
catch( FormatException ){}
}
//----------------------------------------------------------------------------

/// <summary>Change the Units property for some variables.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setUnits( object sender, EventArgs e )
{
ComboBox comboBox = (ComboBox) sender;
NumericChannel variable = (NumericChannel)
  channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
variable.Units = comboBox.Text;
updateDisplay( variable, comboBox );
}
//----------------------------------------------------------------------------

/// <summary>Change the Format property of some variables.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setFormat( object sender, EventArgs e )
{
// Get the variable and set its format.
ComboBox comboBox = (ComboBox) sender;
NumericChannel variable = (NumericChannel)
  channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
// SelectedItem is null when the user types into the combo box instead of choosing an item; the
// format is then left as it was, but the display is still refreshed.
if( comboBox.SelectedItem != null )
 {
 switch( comboBox.SelectedItem.ToString() )
  {
  case "Currency (C)": variable.Format = "C"; break;
  case "Decimal (D)": variable.Format = "D"; break;
  case "Exponential (E)": variable.Format = "E"; break;
  case "Fixed Point (F)": variable.Format = "F"; break;
  case "General (G)": variable.Format = "G"; break;
  case "Number (N)": variable.Format = "N"; break;
  case "Percentage (P)": variable.Format = "P"; break;
  case "Hexadecimal (X)": variable.Format = "X"; break;
  case "Zero Padding (0.00)": variable.Format = "0.00"; break;
  case "Blank padding (#.##)": variable.Format = "#.##"; break;
  }
 }
updateDisplay( variable, comboBox );
}
//----------------------------------------------------------------------------

/// <summary>Change the DecimalDigits property for some variables.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setDecimalDigits( object sender, EventArgs e )
{
try
 {
 // Get the variable and set its format.
 TextBox ctrl = (TextBox) sender;
 NumericChannel variable = (NumericChannel)
   channelsConfig.Children.GetObject( ctrl.Tag.ToString() );
 // A number too large for an int is ignored like text that does not parse.
 variable.DecimalDigits = int.Parse( ctrl.Text );
 updateDisplay( variable, ctrl );
 }
catch( FormatException ){}
catch( OverflowException ){}
}
//----------------------------------------------------------------------------

/// <summary>
/// Change the TrueText property for the boolean variable or expression.
/// </summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setTrueText( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
BooleanChannel variable = (BooleanChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
variable.TrueText = textbox.Text;
updateDisplay( variable, textbox );
}
//----------------------------------------------------------------------------

/// <summary>
/// Change the FalseText property for the boolean variable or expression.
/// </summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setFalseText( object sender, EventArgs e )
{
TextBox textbox = (TextBox) sender;
BooleanChannel variable = (BooleanChannel)
  channelsConfig.Children.GetObject( textbox.Tag.ToString() );
variable.FalseText = textbox.Text;
updateDisplay( variable, textbox );
}
//----------------------------------------------------------------------------

/// <summary>Change back and forth from a simulation generated data or
/// manual input.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void chkNumericVarManualInput_CheckedChanged( object sender, EventArgs e )
{
// Clearing the source stops the noise simulation from overwriting the value, so the user can type
// into the entry display. Unchecking the box reconnects the display to the "Noise" channel.
if( chkNumericVarManualInput.Checked )
 displayNumericVarEntry.SourceChannel = null;
else
 {
 Channel channel = (Channel) channelsConfig.Children.GetObject( "Noise" );
 displayNumericVarEntry.SourceChannel = channel;
 }
}
//----------------------------------------------------------------------------

/// <summary>Change the value of a boolean variable or expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setBooleanChannel( object sender, EventArgs e )
{
CheckBox checkbox = (CheckBox) sender;
BooleanChannel channel = (BooleanChannel)
  channelsConfig.Children.GetObject( checkbox.Tag.ToString() );
channel.Value = new KineticaRT.Values.Boolean( checkbox.Checked );
}
//----------------------------------------------------------------------------

/// <summary>Update the expression for either a numeric, boolean or text
/// expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void updateExpression( object sender, EventArgs e )
{
TextBox expressionBox = (TextBox) sender;

// The Tag doubles as the name of the expression object in the configuration, so each case looks up
// the object named by its own case label.
switch( expressionBox.Tag.ToString() )
 {
 case "NumericExpression":
  NumericExpression numericExpression = (NumericExpression)
    channelsConfig.Children.GetObject( expressionBox.Tag.ToString() );
  numericExpression.Text = expressionBox.Text;
  updateDisplay( numericExpression, expressionBox );
  break;
 case "BooleanExpression":
  BooleanExpression booleanExpression = (BooleanExpression)
    channelsConfig.Children.GetObject( expressionBox.Tag.ToString() );
  booleanExpression.Text = expressionBox.Text;
  updateDisplay( booleanExpression, expressionBox );
  break;
 case "TextExpression":
  TextExpression textExpression = (TextExpression)
    channelsConfig.Children.GetObject( expressionBox.Tag.ToString() );
  textExpression.Text = expressionBox.Text;
  updateDisplay( textExpression, expressionBox );
  break;
 }
}
//----------------------------------------------------------------------------

/// <summary>
/// Display the usage of the selected expression on the expression function.
/// </summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void lstExpressionFunctions_SelectedIndexChanged( object sender,
                                                          EventArgs e )
{
// SelectedIndexChanged also fires when the selection is cleared; then there is nothing to show.
ExpressionFunction info = (ExpressionFunction) lstExpressionFunctions.SelectedItem;
if( info == null )
 return;
lblFunctionDesc.Text = info.Description;
lblFunctionArguments.Text = info.Name +" "+info.Arguments;
}
//----------------------------------------------------------------------------

/// <summary>
/// Change the source for either a numeric, boolean or text link.
/// </summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setLinkSource( object sender, EventArgs e )
{
ComboBox comboBox = (ComboBox) sender;

switch( comboBox.Tag.ToString() )
 {
 case "NumericLink":
  NumericLink numericLink = (NumericLink)
    channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
  // The source name is built from the link kind plus the combo text; for example, Tag
  // "NumericLink" and text "Input1" give "NumericLinkInput1".
  numericLink.Source = comboBox.Tag.ToString() + comboBox.Text;
  updateDisplay( numericLink, comboBox );
  break;
 case "BooleanLink":
  BooleanLink booleanLink = (BooleanLink)
    channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
  booleanLink.Source = comboBox.Tag.ToString() + comboBox.Text;
  updateDisplay( booleanLink, comboBox );
  break;
 case "TextLink":
  TextLink textLink = (TextLink)
    channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
  textLink.Source = comboBox.Tag.ToString() + comboBox.Text;
  updateDisplay( textLink, comboBox );
  break;
 }
}
//----------------------------------------------------------------------------

/// <summary>
/// Swith the display controls on which the selected link destination is
/// shown for either a numeric, boolean or text link.
/// </summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void setLinkDestination( object sender, EventArgs e )
{
Display displayToReset = null;
Display displayToSet = null;
ComboBox comboBox = (ComboBox) sender;

switch( comboBox.Tag.ToString() )
 {
 case "NumericLink":
  NumericLink numericLink = (NumericLink)
    channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
  numericLink.Destination = comboBox.Tag.ToString() + comboBox.Text;
  updateDisplay( numericLink, comboBox );
  // Exactly one of the two output displays follows the link's destination; the other one is
  // detached and blanked.
  if( cmbNumericLinkDestination.Text == "Output2" )
   {
   displayToSet = displayNumericLinkOutput2;
   displayToReset = displayNumericLinkOutput1;
   }
  else
   {
   displayToSet = displayNumericLinkOutput1;
   displayToReset = displayNumericLinkOutput2;
   }
  break;
 case "BooleanLink":
  BooleanLink booleanLink = (BooleanLink)
    channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
  booleanLink.Destination = comboBox.Tag.ToString() + comboBox.Text;
  updateDisplay( booleanLink, comboBox );
  if( cmbBooleanLinkDestination.Text == "Output2" )
   {
   displayToSet = displayBooleanLinkOutput2;
   displayToReset = displayBooleanLinkOutput1;
   }
  else
   {
   displayToSet = displayBooleanLinkOutput1;
   displayToReset = displayBooleanLinkOutput2;
   }
  break;
 case "TextLink":
  TextLink textLink = (TextLink)
    channelsConfig.Children.GetObject( comboBox.Tag.ToString() );
  textLink.Destination = comboBox.Tag.ToString() + comboBox.Text;
  updateDisplay( textLink, comboBox );
  if( cmbTextLinkDestination.Text == "Output2" )
   {
   displayToSet = displayTextLinkOutput2;
   displayToReset = displayTextLinkOutput1;
   }
  else
   {
   displayToSet = displayTextLinkOutput1;
   displayToReset = displayTextLinkOutput2;
   }
  break;
 }

// displayToReset is set in every case above, so the check only fails for an unknown Tag;
// displayToSet is always assigned together with it.
if( displayToReset != null )
 {
 // The display is detached before it is blanked, so a pending update from the old channel cannot
 // overwrite the empty text.
 displayToReset.SourceChannel = null;
 displayToReset.Value = new Text( "" );
 displayToSet.SourceChannel = (Channel)
   channelsConfig.Children.GetObject( displayToSet.Tag.ToString() );
 }
}
//----------------------------------------------------------------------------

/// <summary>Add the function definition to the current expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void cmdInsertFunction_Click( object sender, EventArgs e )
{
ExpressionFunction info = (ExpressionFunction) lstExpressionFunctions.SelectedItem;
// With no function selected there is nothing to insert.
if( info == null )
 return;
// Any tab other than the numeric and boolean ones is treated as the text expression tab.
if( tabExpressionTypes.SelectedTab == tabNumericExpr )
 AddFunctionToExpr( info.Name +" "+info.Arguments, txtNumericExpr );
else
 if( tabExpressionTypes.SelectedTab == tabBooleanExpr )
  AddFunctionToExpr( info.Name +" "+info.Arguments, txtBooleanExpr );
 else
  AddFunctionToExpr( info.Name +" "+info.Arguments, txtTextExpr );
}
//----------------------------------------------------------------------------

/// <summary>Evaluate the numeric expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void cmdEvaluateNumericExpr_Click( object sender, EventArgs e )
{
NumericExpression expression = (NumericExpression)
 channelsConfig.Children.GetObject( "NumericExpression" );
expression.Text = txtNumericExpr.Text;

// Calling Connect forces the recalculation of the expression.
expression.Connect();
// The button stays disabled until the expression text changes again, which stops the same text
// from being evaluated twice.
cmdEvaluateNumericExpr.Enabled = false;
}
//----------------------------------------------------------------------------

/// <summary>Evaluate the boolean expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void cmdEvaluateBooleanExpr_Click( object sender, EventArgs e )
{
BooleanExpression expression = (BooleanExpression)
 channelsConfig.Children.GetObject( "BooleanExpression" );
expression.Text = txtBooleanExpr.Text;

// Calling Connect forces the recalculation of the expression.
expression.Connect();
cmdEvaluateBooleanExpr.Enabled = false;
}
//----------------------------------------------------------------------------

/// <summary>Evaluate the text expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void cmdEvaluateTextExpr_Click( object sender, EventArgs e )
{
TextExpression expression = (TextExpression)
 channelsConfig.Children.GetObject( "TextExpression" );
expression.Text = txtTextExpr.Text;

// Calling Connect forces the recalculation of the expression.
expression.Connect();
cmdEvaluateTextExpr.Enabled = false;
}
//----------------------------------------------------------------------------

private void txtNumericExpr_TextChanged( object sender, EventArgs e )
{
cmdEvaluateNumericExpr.Enabled = true;
}
//----------------------------------------------------------------------------

/// <summary>Enable the button to evaluate the expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void txtBooleanExpr_TextChanged( object sender, EventArgs e )
{
cmdEvaluateBooleanExpr.Enabled = true;
}
//----------------------------------------------------------------------------

/// <summary>Enable the button to evaluate the expression.</summary>
/// <param name='sender'>Unused.</param>
/// <param name='e'>Unused.</param>
private void txtTextExpr_TextChanged( object sender, EventArgs e )
{
cmdEvaluateTextExpr.Enabled = true;
}
}
//============================================================================
//============================================================================

 /// <summary>
 /// Splash window for the Channels Demo program.
 /// </summary>
 public partial class SplashForm : KineticaRT.Demonstrations.SplashForm
//============================================================================
 {
 private System.ComponentModel.Container components = null;
//============================================================================
// Initialization and disposal methods.
//============================================================================

/// <summary>Initializes the window and its child controls.</summary>
public SplashForm()
{
InitializeComponent();
}
//----------------------------------------------------------------------------

/// <summary>Clean up any resources being used.</summary>
/// <param name="disposing">Unused.</param>
protected override void Dispose( bool disposing )
{
if( disposing && components != null )
 components.Dispose();
base.Dispose( disposing );
}
}
}
