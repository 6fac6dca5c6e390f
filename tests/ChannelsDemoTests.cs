/*
 * Drives the demonstration window through reflection, because its controls, handlers and static
 * start-up fields are not public. The helpers build on one another: Field and Call reach members
 * by name, Channel looks a channel up in the window's configuration, and Find, Shown and Type
 * locate the displays bound to that channel so a test can read or enter values as a user would.
 * ByText and Parent find unnamed controls by their neighbours in a group. Each test gets its own
 * window, which Dispose closes, and parallel runs are turned off for the assembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using KineticaRT;
using KineticaRT.Values;
using KineticaRT.Channels;
using KineticaRT.Controls;
using KineticaRT.Servers.Simulate;
using KineticaRT.Logic.Channels.Demonstration;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace KineticaRT.Tests
{
 /// <summary>The jobs of the demonstration window, through its controls and handlers.</summary>
 public class ChannelsDemoTests : IDisposable
 {
 /// <summary>
 /// Static is included so the same flags reach the static start-up fields; for those, the target
 /// passed to GetValue or SetValue is ignored.
 /// </summary>
 private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance |
                                     BindingFlags.Static;
 /// <summary>
 /// xUnit creates a new instance of this class for each test, so each test starts from a freshly
 /// built window.
 /// </summary>
 private ChannelsDemo form = new ChannelsDemo();
//============================================================================

/// <summary>Close the window.</summary>
public void Dispose()
{
form.Dispose();
}
//----------------------------------------------------------------------------

/// <summary>A field of the window.</summary>
private object Field( string name )
{
// A misspelt name makes GetField return null, so the test fails with a NullReferenceException.
return typeof( ChannelsDemo ).GetField( name, Hidden ).GetValue( form );
}
//----------------------------------------------------------------------------

/// <summary>Call a handler of the window as its control does.</summary>
private void Call( string handler, object sender )
{
// The handler gets the sender it would get from its control, since several handlers act on
// whichever control called them; exceptions come back wrapped in TargetInvocationException.
typeof( ChannelsDemo ).GetMethod( handler, Hidden ).Invoke( form,
  new object[] { sender, EventArgs.Empty } );
}
//----------------------------------------------------------------------------

/// <summary>The channel with the given name.</summary>
private Channel Channel( string name )
{
// GetObject returns null for an unknown name, and null then matches any display whose channel is
// unset, so callers must pass names that exist.
return (Channel) ( (Configuration) Field( "channelsConfig" ) ).Children.GetObject( name );
}
//----------------------------------------------------------------------------

/// <summary>The first display that follows, or writes to, the channel.</summary>
private Display Find( Control parent, string name, bool writes )
{
// Searches depth first, testing a control before the containers nested inside it, so displays
// inside group boxes and tab pages are found too.
foreach( Control control in parent.Controls )
 {
 Display display = control as Display;
 // The writes flag chooses the side of the binding: DestinationChannel for entering values,
 // SourceChannel for reading them.
 if( display != null &&
     Channel( name ) == ( writes ? display.DestinationChannel : display.SourceChannel ) )
  return display;
 display = Find( control, name, writes );
 if( display != null )
  return display;
 }
return null;
}
//----------------------------------------------------------------------------

/// <summary>The text of the display that follows the channel.</summary>
private string Shown( string name )
{
// Throws a NullReferenceException when no display follows the channel.
return Find( form, name, false ).Text;
}
//----------------------------------------------------------------------------

/// <summary>Type text into the display that writes to the channel and leave it.</summary>
private void Type( string name, string text )
{
Display display = Find( form, name, true );
display.Text = text;
// OnLeave is protected and can only be reached by reflection; invoking it runs Display's override,
// which parses the text into the destination, ignores text that does not parse, and does nothing
// while the display is read-only.
typeof( Control ).GetMethod( "OnLeave", Hidden ).Invoke( display,
  new object[] { EventArgs.Empty } );
}
//----------------------------------------------------------------------------

/// <summary>The control placed offset after the one with the given text.</summary>
private Control ByText( Control parent, string text, int offset )
{
// Depends on the order of the Controls collection: an offset of 1 gives the control after a
// caption label, and an offset of 0 gives the matched control itself, such as a check box found by
// its caption.
for( int i = 0; i < parent.Controls.Count; i++ )
 if( parent.Controls[i].Text == text )
  return parent.Controls[i +offset];
return null;
}
//----------------------------------------------------------------------------

/// <summary>The parent of a field of the window.</summary>
private Control Parent( string field )
{
return ( (Control) Field( field ) ).Parent;
}
//----------------------------------------------------------------------------

[Fact] public void StartShowsTheSplashTwoSecondsThenTheWindow()
{
// The start-up path uses static fields, so the test fills them itself and then calls the idle
// handler directly.
typeof( ChannelsDemo ).GetField( "context", Hidden ).SetValue( null, new ApplicationContext() );
SplashForm splash = new SplashForm();
typeof( ChannelsDemo ).GetField( "splashForm", Hidden ).SetValue( null, splash );
splash.Show();
int tick = Environment.TickCount;
Call( "AppIdle", null );
Form main = ( (ApplicationContext) Field( "context" ) ).MainForm;
// TickCount is in milliseconds, so the handler must have taken at least two seconds before showing
// the main window and disposing of the splash.
Assert.True( Environment.TickCount -tick >= 2000 );
Assert.True( main.Visible );
Assert.True( splash.IsDisposed );
main.Dispose();
}
//----------------------------------------------------------------------------

[Fact] public void CloseEndsTheWindow()
{
form.Show();
Call( "cmdClose_Click", null );
Assert.True( form.IsDisposed );
}
//----------------------------------------------------------------------------

[Fact] public void InformationButtonHidesAndShowsTheAreaOnEveryTab()
{
form.Show();
System.Drawing.Size size = form.Size;
// The button of a single tab is passed, yet the labels on every tab are expected to change, so the
// state is shared by the whole window.
Call( "cmdShowInfo_Click", Field( "cmdShowLinksInfo" ) );
Assert.Equal( form.MinimumSize, form.Size );
Assert.Equal( "Show Info", ( (Button) Field( "cmdShowVariablesInfo" ) ).Text );
Assert.Equal( "Show Info", ( (Button) Field( "cmdShowDateTimeInfo" ) ).Text );
Call( "cmdShowInfo_Click", Field( "cmdShowVariablesInfo" ) );
// Showing the area again brings back the size the window had before it was hidden.
Assert.Equal( size, form.Size );
Assert.Equal( "Hide Info", ( (Button) Field( "cmdShowLinksInfo" ) ).Text );
form.Width = 900;
Control group = (Control) Field( "groupVariablesInfo" );
// With a width of 900, the expected group width is 900 - 25 - 368 - 15 = 492.
Assert.Equal( 900 -25 -368 -15, group.Width );
// The date and time information group must take the same bounds as the variables group.
Assert.Equal( group.Bounds, ( (Control) Field( "groupDateTimeInfo" ) ).Bounds );
}
//----------------------------------------------------------------------------

[Fact] public void NoiseReachesTheNumericVariableUntilManualInput()
{
int tick = Environment.TickCount;
// The one-second Noise timer only fires while messages are processed, so the loop pumps them for
// 1.5 seconds to allow at least one tick.
while( Environment.TickCount -tick < 1500 )
 Application.DoEvents();
Assert.NotEqual( 50.0, Channel( "Noise" ).Value.Datum );
// Until manual input is turned on, the numeric variable follows the noise channel.
Assert.Equal( Channel( "Noise" ).Value.Datum, Channel( "NumericVariable" ).Value.Datum );
( (CheckBox) Field( "chkNumericVarManualInput" ) ).Checked = true;
Type( "NumericVariable", "42" );
// "x" does not parse, so the earlier 42 stays.
Type( "NumericVariable", "x" );
Assert.Equal( "42.00 V", Shown( "NumericVariable" ) );
}
//----------------------------------------------------------------------------

[Fact] public void MinimumAndMaximumKeepTheValueAndSetTheNoiseRange()
{
( (CheckBox) Field( "chkNumericVarManualInput" ) ).Checked = true;
( (TextBox) Field( "txtNumericVarMax" ) ).Text = "30";
( (TextBox) Field( "txtNumericVarMin" ) ).Text = "10";
( (TextBox) Field( "txtNumericVarMin" ) ).Text = "1x";
// The invalid "1x" is expected to leave the minimum at the last valid value, 10.
Assert.Equal( 30.0, ( (Noise) Channel( "Noise" ) ).Maximum );
Assert.Equal( 10.0, ( (Noise) Channel( "Noise" ) ).Minimum );
Type( "NumericVariable", "45" );
Assert.Equal( 30.0, Channel( "NumericVariable" ).Value.Datum );
Type( "NumericVariable", "5" );
Assert.Equal( 10.0, Channel( "NumericVariable" ).Value.Datum );
}
//----------------------------------------------------------------------------

[Fact] public void UnitsFormatDigitsDescriptionAndTooltipShowOnTheNumericVariable()
{
NumericChannel numeric = (NumericChannel) Channel( "NumericVariable" );
Control group = Parent( "lblNumericVarDesc" );
( (CheckBox) Field( "chkNumericVarManualInput" ) ).Checked = true;
Type( "NumericVariable", "42" );
ByText( group, "Units", 1 ).Text = "mA";
Assert.Equal( "42.00 mA", Shown( "NumericVariable" ) );
Assert.Equal( "mA", ( (Label) Field( "lblNumericVarUnits" ) ).Text );
// The order of the combo box entries must match this array, index for index.
string[] formats = { "C", "D", "E", "F", "G", "N", "P", "X", "0.00", "#.##" };
ComboBox format = (ComboBox) ByText( group, "Format", 1 );
for( int i = 0; i < formats.Length; i++ )
 {
 format.SelectedIndex = i;
 Assert.Equal( formats[i], numeric.Format );
 }
format.SelectedIndex = 3;
ByText( group, "Digits", 1 ).Text = "3";
// 99999999999 does not fit in an int, so it is expected to leave the three digits already set,
// giving "42.000 mA".
ByText( group, "Digits", 1 ).Text = "99999999999";
Assert.Equal( "42.000 mA", Shown( "NumericVariable" ) );
ByText( group, "Description", 1 ).Text = "Voltage";
ByText( group, "Tooltip", 1 ).Text = "Tip";
Assert.Equal( "Voltage", ( (Label) Field( "lblNumericVarDesc" ) ).Text );
Assert.Equal( "Tip", numeric.ToolTip );
}
//----------------------------------------------------------------------------

[Fact] public void BooleanCheckBoxSetsTheValueShownAsItsTexts()
{
Control group = Parent( "lblBooleanVariableDesc" );
( (CheckBox) ByText( group, "Checked", 0 ) ).Checked = true;
Assert.Equal( "On", Shown( "BooleanVariable" ) );
ByText( group, "True text", 1 ).Text = "Yes";
Assert.Equal( "Yes", Shown( "BooleanVariable" ) );
( (CheckBox) ByText( group, "Checked", 0 ) ).Checked = false;
// The false text was never changed, so it is still the default.
Assert.Equal( "Off", Shown( "BooleanVariable" ) );
ByText( group, "Description", 1 ).Text = "Lamp";
Assert.Equal( "Lamp", ( (Label) Field( "lblBooleanVariableDesc" ) ).Text );
}
//----------------------------------------------------------------------------

[Fact] public void TypedTextShowsOnTheTextVariable()
{
// The text variable accepts typed input without a manual-input switch.
Type( "TextVariable", "abc" );
Assert.Equal( "abc", Shown( "TextVariable" ) );
ByText( Parent( "lblTextVariableDesc" ), "Description", 1 ).Text = "Name";
Assert.Equal( "Name", ( (Label) Field( "lblTextVariableDesc" ) ).Text );
}
//----------------------------------------------------------------------------

[Fact] public void NumericExpressionEvaluatesOverTheCurrentVariable()
{
( (CheckBox) Field( "chkNumericVarManualInput" ) ).Checked = true;
Type( "NumericVariable", "10" );
Button evaluate = (Button) Field( "cmdEvaluateNumericExpr" );
( (TextBox) Field( "txtNumericExpr" ) ).Text = "NumericVariable * 3 + 1";
Assert.True( evaluate.Enabled );
Call( "cmdEvaluateNumericExpr_Click", evaluate );
// 10 * 3 + 1 = 31, shown with the variable's two digits and units.
Assert.Equal( "31.00 V", Shown( "NumericExpression" ) );
// After an evaluation the button stays disabled until the expression text changes again.
Assert.False( evaluate.Enabled );
}
//----------------------------------------------------------------------------

[Fact] public void BooleanAndTextExpressionsShowTheirResults()
{
Type( "TextVariable", "abcd" );
( (CheckBox) ByText( Parent( "lblBooleanVariableDesc" ), "Checked", 0 ) ).Checked = true;
// The expected results come from the expression texts the window already holds, applied to the
// values entered above.
Call( "cmdEvaluateBooleanExpr_Click", null );
Assert.Equal( "Yes", Shown( "BooleanExpression" ) );
Call( "cmdEvaluateTextExpr_Click", null );
Assert.Equal( "abcd ok", Shown( "TextExpression" ) );
}
//----------------------------------------------------------------------------

[Fact] public void WrongExpressionShowsTheParserMessage()
{
string message = "";
// The expected text comes from the DataColumn expression parser itself, so the test does not
// depend on the language of the message.
try { new System.Data.DataColumn( "", typeof( double ), "1 +" ); }
catch( Exception e ) { message = e.Message; }
( (TextBox) Field( "txtNumericExpr" ) ).Text = "1 +";
Call( "cmdEvaluateNumericExpr_Click", null );
Assert.Equal( message, Shown( "NumericExpression" ) );
}
//----------------------------------------------------------------------------

[Fact] public void LeavingAnExpressionStoresItAndShowsItsDescription()
{
NumericExpression expression = (NumericExpression) Channel( "NumericExpression" );
expression.Description = "Four";
expression.Units = "m";
( (TextBox) Field( "txtNumericExpr" ) ).Text = "2 * 2";
// The sender tells the handler which expression box was left.
Call( "updateExpression", Field( "txtNumericExpr" ) );
Assert.Equal( "2 * 2", expression.Text );
Assert.Equal( "Four", ( (Label) Field( "lblNumericExprDesc" ) ).Text );
Assert.Equal( "m", ( (Label) Field( "lblNumericExpressionUnits" ) ).Text );
}
//----------------------------------------------------------------------------

[Fact] public void FunctionBrowserListsDescribesAndInsertsFunctions()
{
ListBox functions = (ListBox) Field( "lstExpressionFunctions" );
( (ListBox) Field( "lstExpressionFunctiongroups" ) ).SelectedItem = "Text";
// Choosing the Text group should list three functions, with LEN selected first.
Assert.Equal( 3, functions.Items.Count );
Assert.Equal( "LEN", functions.SelectedItem.ToString() );
Assert.Equal( "LEN ( text )", ( (Label) Field( "lblFunctionArguments" ) ).Text );
Assert.Equal( ( (ExpressionFunction) functions.SelectedItem ).Description,
              ( (Label) Field( "lblFunctionDesc" ) ).Text );
( (TabControl) Field( "tabExpressionTypes" ) ).SelectedTab = (TabPage) Field( "tabBooleanExpr" );
TextBox box = (TextBox) Field( "txtBooleanExpr" );
box.Text = "> 3";
// With an empty selection at position 0, the inserted text goes in before the existing "> 3".
box.SelectionStart = 0;
Call( "cmdInsertFunction_Click", null );
Assert.Equal( "LEN ( text )> 3", box.Text );
// With no function selected, an insert must leave the box unchanged.
functions.SelectedIndex = -1;
Call( "cmdInsertFunction_Click", null );
Assert.Equal( "LEN ( text )> 3", box.Text );
}
//----------------------------------------------------------------------------

/// <summary>Enter a value into an input of a link.</summary>
private void Enter( string kind, string input, string entry, bool check )
{
// Boolean link inputs are check boxes found by their captions, while the other kinds are displays
// writing to channels named after the kind and the input, such as NumericLinkInput1.
if( kind == "Boolean" )
 ( (CheckBox) ByText( Parent( "lblBooleanLinkDesc" ), input, 0 ) ).Checked = check;
else
 Type( kind +"Link" +input, entry );
}
//----------------------------------------------------------------------------

[Theory]
[InlineData( "Numeric", "12", "12.00", "lblNumericLinkDesc" )]
[InlineData( "Boolean", "", "True", "lblBooleanLinkDesc" )]
[InlineData( "Text", "abc", "abc", "lblTextLinkDesc" )]
public void LinkCopiesTheChosenInputToTheChosenOutput( string kind, string entry, string shown,
                                                       string description )
{
Control output1 = (Control) Field( "display" +kind +"LinkOutput1" );
Control output2 = (Control) Field( "display" +kind +"LinkOutput2" );
Control group = Parent( description );
Enter( kind, "Input1", entry, true );
Assert.Equal( shown, output1.Text );
( (ComboBox) ByText( group, "Source", 1 ) ).SelectedIndex = 1;
// After switching the source to Input2, which is still empty, output 1 shows nothing.
Assert.Equal( "", output1.Text );
Enter( kind, "Input2", entry, true );
// Changing the input that is no longer selected must not reach the output.
Enter( kind, "Input1", "7", false );
Assert.Equal( shown, output1.Text );
ComboBox destination = (ComboBox) Field( "cmb" +kind +"LinkDestination" );
destination.SelectedIndex = 1;
Assert.Equal( shown, output2.Text );
// Moving the destination clears the output that was left.
Assert.Equal( "", output1.Text );
destination.SelectedIndex = 0;
Assert.Equal( shown, output1.Text );
Assert.Equal( "", output2.Text );
Assert.Equal( Channel( kind +"Link" ).Description, ( (Label) Field( description ) ).Text );
}
//----------------------------------------------------------------------------

[Fact] public void EachPresetRadioShowsNowInItsFormat()
{
TextBox custom = (TextBox) Field( "txtCustomDateTime" );
foreach( Control control in custom.Parent.Controls )
 if( control is RadioButton && control.Tag.ToString() != "Custom" )
  {
  // Reading the time before and after the click covers a change of second between the two
  // readings.
  string before = DateTime.Now.ToString( control.Tag.ToString() );
  ( (RadioButton) control ).Checked = true;
  string after = DateTime.Now.ToString( control.Tag.ToString() );
  Assert.True( Shown( "Now" ) == before || Shown( "Now" ) == after );
  // Every preset format keeps the custom box disabled.
  Assert.False( custom.Enabled );
  }
}
//----------------------------------------------------------------------------

[Fact] public void CustomFormatAppliesAtOnce()
{
TextBox custom = (TextBox) Field( "txtCustomDateTime" );
( (RadioButton) ByText( custom.Parent, "Custom", 0 ) ).Checked = true;
Assert.True( custom.Enabled );
custom.Text = "yyyy";
// Setting the format ticks the clock at once, so the new text shows without waiting for the timer.
Assert.Equal( DateTime.Now.ToString( "yyyy" ), Shown( "Now" ) );
( (RadioButton) ByText( custom.Parent, "Long date (D)", 0 ) ).Checked = true;
Assert.False( custom.Enabled );
}
//----------------------------------------------------------------------------

[Fact] public void RejectedCustomFormatLeavesTheLastText()
{
TextBox custom = (TextBox) Field( "txtCustomDateTime" );
( (RadioButton) ByText( custom.Parent, "Custom", 0 ) ).Checked = true;
custom.Text = "yyyy";
// DateTime rejects a lone "%" with a FormatException, which the clock catches, keeping the year
// shown.
custom.Text = "%";
Assert.Equal( DateTime.Now.ToString( "yyyy" ), Shown( "Now" ) );
custom.Text = "";
// An empty format is accepted, so the text changes away from the year alone.
Assert.NotEqual( DateTime.Now.ToString( "yyyy" ), Shown( "Now" ) );
}
}
//============================================================================

 /// <summary>The rules of the channels that the jobs rest on.</summary>
 public class ChannelRulesTests
 {
//============================================================================

[Fact] public void NumericTextTakesFormatDigitsAndUnits()
{
NumericChannel channel = new NumericVariable();
channel.Value = new Numeric( 1234.5678 );
channel.Units = "V";
channel.DecimalDigits = 1;
// With one decimal digit the fixed format is "F1", and the units follow after a space.
Assert.Equal( 1234.5678.ToString( "F1" ) +" V", channel.ToString() );
channel.Format = "X";
Assert.Equal( "4D3 V", channel.ToString() );
channel.Format = "0.00";
channel.Units = "";
// A custom format ignores the digit count, and empty units leave no suffix.
Assert.Equal( 1234.5678.ToString( "0.00" ), channel.ToString() );
channel.Format = "E";
channel.DecimalDigits = -1;
// A digit count of -1 is expected to produce zero digits, giving "E0".
Assert.Equal( 1234.5678.ToString( "E0" ), channel.ToString() );
}
}
}
