using System;
using System.Windows.Forms;
using KineticaRT.Values;
using KineticaRT.Channels;

namespace KineticaRT.Servers.Simulate
{
 /// <summary>A random number between Minimum and Maximum every second.</summary>
 public class Noise : NumericChannel
 {
 private Random random = new Random();
 private Timer timer = new Timer();
//============================================================================

/// <summary>Starts the simulation.</summary>
public Noise()
{
timer.Interval = 1000;
timer.Tick += new EventHandler( timer_Tick );
timer.Start();
}
//----------------------------------------------------------------------------

/// <summary>Take the next random number.</summary>
private void timer_Tick( object sender, EventArgs e )
{
Value = new Numeric( Minimum +random.NextDouble() *( Maximum -Minimum ) );
}
}
//============================================================================

 /// <summary>The current date and time in Format, every second.</summary>
 public class Now : TextChannel
 {
 private string format = "";
 private Timer timer = new Timer();
//============================================================================

/// <summary>Starts the clock.</summary>
public Now()
{
timer.Interval = 1000;
timer.Tick += new EventHandler( timer_Tick );
timer.Start();
}
//----------------------------------------------------------------------------

/// <summary>The DateTime format, which applies at once.</summary>
public string Format
{
get { return format; }
set
 {
 format = value;
 timer_Tick( this, EventArgs.Empty );
 }
}
//----------------------------------------------------------------------------

/// <summary>Show the current time; a format that DateTime rejects leaves
/// the last text.</summary>
private void timer_Tick( object sender, EventArgs e )
{
try
 {
 Value = new Text( DateTime.Now.ToString( format ) );
 }
catch( FormatException ){}
}
}
}
