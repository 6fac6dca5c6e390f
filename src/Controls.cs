using System;
using System.Windows.Forms;
using KineticaRT.Values;
using KineticaRT.Channels;

namespace KineticaRT.Controls
{
 /// <summary>A text box that shows one channel and writes what it takes to
 /// another.</summary>
 public class Display : TextBox
 {
 /// <summary>The channel that every value the display takes is written to.</summary>
 public Channel DestinationChannel;
 private Channel sourceChannel;
 private ToolTip toolTip = new ToolTip();
//============================================================================

/// <summary>The channel followed, the display being read-only while it is
/// set; null stops following.</summary>
public Channel SourceChannel
{
get { return sourceChannel; }
set
 {
 if( sourceChannel != null )
  sourceChannel.ValueChanged -= new EventHandler( source_ValueChanged );
 sourceChannel = value;
 ReadOnly = value != null;
 if( value != null )
  {
  value.ValueChanged += new EventHandler( source_ValueChanged );
  source_ValueChanged( value, EventArgs.Empty );
  }
 }
}
//----------------------------------------------------------------------------

/// <summary>Show a value and write it to the destination.</summary>
public Value Value
{
set
 {
 Text = value.ToString();
 if( DestinationChannel != null )
  DestinationChannel.Value = value;
 }
}
//----------------------------------------------------------------------------

/// <summary>Show the source and its tip, and pass its value on.</summary>
private void source_ValueChanged( object sender, EventArgs e )
{
Text = sourceChannel.ToString();
toolTip.SetToolTip( this, sourceChannel.ToolTip );
if( DestinationChannel != null )
 DestinationChannel.Value = sourceChannel.Value;
}
//----------------------------------------------------------------------------

/// <summary>Take the typed text when Enter is pressed.</summary>
protected override void OnKeyDown( KeyEventArgs e )
{
if( e.KeyCode == Keys.Enter )
 TakeText();
base.OnKeyDown( e );
}
//----------------------------------------------------------------------------

/// <summary>Take the typed text when the display is left.</summary>
protected override void OnLeave( EventArgs e )
{
TakeText();
base.OnLeave( e );
}
//----------------------------------------------------------------------------

/// <summary>Write the typed text to the destination; text that does not
/// parse is ignored.</summary>
private void TakeText()
{
if( ReadOnly || DestinationChannel == null )
 return;
try
 {
 DestinationChannel.Value = DestinationChannel.Parse( Text );
 }
catch( FormatException ){}
}
}
}
