using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using KineticaRT;
using KineticaRT.Values;
using KineticaRT.Channels;
using KineticaRT.Controls;
using KineticaRT.Servers.Simulate;

namespace KineticaRT.Logic.Channels.Demonstration
{
 /// <summary>The channels and controls of the demonstration window.</summary>
 public partial class ChannelsDemo
 {
 private static ApplicationContext context;
 private static SplashForm splashForm;
 /// <summary>The channels that the controls edit.</summary>
 private Configuration channelsConfig;
 /// <summary>The functions listed on the Expressions tab.</summary>
 private ExpressionFunction[] functions = ExpressionFunction.Functions;
 /// <summary>The window's tabs and Close button.</summary>
 private TabControl tabControl;
 private Button cmdClose;
 /// <summary>The information area of each tab and its Show/Hide button.</summary>
 private GroupBox groupVariablesInfo, groupExpressionsInfo, groupLinksInfo, groupDateTimeInfo;
 private TextBox browseVariablesInfo, browseExpressionsInfo, browseLinksInfo, browseDateTimeInfo;
 private Button cmdShowVariablesInfo, cmdShowExpressionsInfo, cmdShowLinksInfo,
                cmdShowDateTimeInfo;
 /// <summary>The Variables tab.</summary>
 private Display displayNumericVarEntry;
 private CheckBox chkNumericVarManualInput;
 private TextBox txtNumericVarMin, txtNumericVarMax;
 private Label lblNumericVarDesc, lblNumericVarUnits, lblBooleanVariableDesc,
               lblTextVariableDesc;
 /// <summary>The Expressions tab.</summary>
 private TabControl tabExpressionTypes;
 private TabPage tabNumericExpr, tabBooleanExpr;
 private TextBox txtNumericExpr, txtBooleanExpr, txtTextExpr;
 private Button cmdEvaluateNumericExpr, cmdEvaluateBooleanExpr, cmdEvaluateTextExpr;
 private Label lblNumericExprDesc, lblNumericExpressionUnits, lblBooleanExprDesc,
               lblTextExprDesc;
 private ListBox lstExpressionFunctiongroups, lstExpressionFunctions;
 private Label lblFunctionDesc, lblFunctionArguments;
 /// <summary>The Links tab.</summary>
 private ComboBox cmbNumericLinkDestination, cmbBooleanLinkDestination, cmbTextLinkDestination;
 private Display displayNumericLinkOutput1, displayNumericLinkOutput2, displayBooleanLinkOutput1,
                 displayBooleanLinkOutput2, displayTextLinkOutput1, displayTextLinkOutput2;
 private Label lblNumericLinkDesc, lblNumericLinkUnits, lblBooleanLinkDesc, lblTextLinkDesc;
 /// <summary>The Date Time tab.</summary>
 private TextBox txtCustomDateTime;
//============================================================================

/// <summary>Creates the window, its channels and controls.</summary>
public ChannelsDemo()
{
// Under Mono, Idle can come before the splash has painted; let it paint before building.
Application.DoEvents();
InitializeComponent();
}
//----------------------------------------------------------------------------

/// <summary>Build the channels, the tabs and their wiring, then connect.</summary>
private void InitializeComponent()
{
channelsConfig = new Configuration();
Noise noise = (Noise) AddChannel( new Noise(), "Noise", "Random numbers." );
noise.Minimum = 0;
noise.Maximum = 100;
noise.Value = new Numeric( 50 );
NumericVariable numeric = (NumericVariable)
  AddChannel( new NumericVariable(), "NumericVariable", "A number kept inside its range." );
numeric.Minimum = 0;
numeric.Maximum = 100;
numeric.Units = "V";
BooleanVariable boolean = (BooleanVariable)
  AddChannel( new BooleanVariable(), "BooleanVariable", "A switch." );
boolean.TrueText = "On";
boolean.FalseText = "Off";
boolean.Value = new KineticaRT.Values.Boolean( false );
TextVariable text = (TextVariable)
  AddChannel( new TextVariable(), "TextVariable", "A line of text." );
text.Value = new Text( "Hello" );
Now now = (Now) AddChannel( new Now(), "Now", "The current date and time." );
now.Format = "F";
NumericExpression numericExpression = (NumericExpression)
  AddChannel( new NumericExpression(), "NumericExpression", "Twice the variable plus one." );
numericExpression.Units = "V";
numericExpression.Text = "NumericVariable * 2 + 1";
BooleanExpression booleanExpression = (BooleanExpression)
  AddChannel( new BooleanExpression(), "BooleanExpression", "A long text and the switch on." );
booleanExpression.TrueText = "Yes";
booleanExpression.FalseText = "No";
booleanExpression.Text = "LEN(TextVariable) > 3 AND BooleanVariable";
TextExpression textExpression = (TextExpression)
  AddChannel( new TextExpression(), "TextExpression", "The text followed by ' ok'." );
textExpression.Text = "TextVariable + ' ok'";
string[] parts = { "Input1", "Input2", "Output1", "Output2" };
foreach( string part in parts )
 {
 AddChannel( new NumericVariable(), "NumericLink" +part, "" );
 AddChannel( new BooleanVariable(), "BooleanLink" +part, "" );
 AddChannel( new TextVariable(), "TextLink" +part, "" );
 }
NumericLink numericLink = (NumericLink)
  AddChannel( new NumericLink(), "NumericLink", "Copies a number to the chosen output." );
numericLink.Units = "mm";
Channel booleanLink = AddChannel( new BooleanLink(), "BooleanLink",
                                  "Copies a check to the chosen output." );
Channel textLink = AddChannel( new TextLink(), "TextLink", "Copies a text to the chosen output." );

Text = "Channels Demonstration";
MinimumSize = new Size( 390, 680 );
tabControl = (TabControl) Add( this, new TabControl(), "", null, 8, 8, 760 );
cmdClose = (Button) Add( this, new Button(), "Close", null, 690, 620, 75 );
cmdClose.Click += new EventHandler( cmdClose_Click );

// Variables tab.
TabPage page = AddPage( "Variables", "Variables hold what is set. The numeric variable takes the "
  +"Noise simulation's numbers until Manual input is checked; its range, units, format, "
  +"description and tooltip can be edited. The boolean and text variables take what is "
  +"checked or typed.", out groupVariablesInfo, out browseVariablesInfo,
  out cmdShowVariablesInfo );
GroupBox group = (GroupBox) Add( page, new GroupBox(), "Numeric variable", null, 8, 8, 350 );
group.Height = 230;
displayNumericVarEntry = AddDisplay( group, "Entry", "Noise", "NumericVariable", 8, 20 );
chkNumericVarManualInput = (CheckBox)
  Add( group, new CheckBox(), "Manual input", null, 180, 20, 120 );
chkNumericVarManualInput.CheckedChanged += new EventHandler( chkNumericVarManualInput_CheckedChanged );
AddDisplay( group, "Value", "NumericVariable", null, 8, 46 );
lblNumericVarUnits = (Label) Add( group, new Label(), numeric.Units, null, 180, 49, 80 );
txtNumericVarMin = (TextBox) AddLabelled( group, "Minimum", new TextBox(), "0", numeric, 8, 72 );
txtNumericVarMin.TextChanged += new EventHandler( setMinimum );
txtNumericVarMax = (TextBox) AddLabelled( group, "Maximum", new TextBox(), "100", numeric, 180, 72 );
txtNumericVarMax.TextChanged += new EventHandler( setMaximum );
ComboBox combo = (ComboBox) AddLabelled( group, "Units", new ComboBox(), "V", numeric, 8, 98 );
combo.Items.AddRange( new object[] { "V", "mA", "°C", "rpm" } );
combo.TextChanged += new EventHandler( setUnits );
AddLabelled( group, "Digits", new TextBox(), "2", numeric, 180, 98 ).TextChanged +=
  new EventHandler( setDecimalDigits );
combo = (ComboBox) AddLabelled( group, "Format", new ComboBox(), "", numeric, 8, 124 );
combo.Width = 160;
combo.Items.AddRange( new object[] { "Currency (C)", "Decimal (D)", "Exponential (E)",
  "Fixed Point (F)", "General (G)", "Number (N)", "Percentage (P)", "Hexadecimal (X)",
  "Zero Padding (0.00)", "Blank padding (#.##)" } );
combo.SelectedIndex = 3;
combo.TextChanged += new EventHandler( setFormat );
lblNumericVarDesc = AddDescription( group, numeric, new EventHandler( setNumericDescription ),
                                    new EventHandler( setNumericToolTipText ), 150 );

group = (GroupBox) Add( page, new GroupBox(), "Boolean variable", null, 8, 244, 350 );
group.Height = 152;
AddDisplay( group, "Value", "BooleanVariable", null, 8, 20 );
( (CheckBox) Add( group, new CheckBox(), "Checked", "BooleanVariable", 180, 20, 120 ) ).CheckedChanged +=
  new EventHandler( setBooleanChannel );
AddLabelled( group, "True text", new TextBox(), "On", boolean, 8, 46 ).TextChanged +=
  new EventHandler( setTrueText );
AddLabelled( group, "False text", new TextBox(), "Off", boolean, 180, 46 ).TextChanged +=
  new EventHandler( setFalseText );
lblBooleanVariableDesc = AddDescription( group, boolean, new EventHandler( setBooleanDescription ),
                                         new EventHandler( setBooleanToolTipText ), 72 );

group = (GroupBox) Add( page, new GroupBox(), "Text variable", null, 8, 402, 350 );
group.Height = 126;
AddDisplay( group, "Entry", null, "TextVariable", 8, 20 );
AddDisplay( group, "Value", "TextVariable", null, 180, 20 );
lblTextVariableDesc = AddDescription( group, text, new EventHandler( setTextDescription ),
                                      new EventHandler( setTextToolTipText ), 46 );

// Expressions tab.
page = AddPage( "Expressions", "Expressions compute a value from the other channels, each "
  +"named as on the other tabs, e.g. NumericVariable * 2. Press Evaluate to compute it again. "
  +"The function browser inserts a function at the caret of the expression.",
  out groupExpressionsInfo, out browseExpressionsInfo, out cmdShowExpressionsInfo );
tabExpressionTypes = (TabControl) Add( page, new TabControl(), "", null, 8, 8, 350 );
tabExpressionTypes.Height = 160;
tabNumericExpr = AddExpressionPage( "Numeric", numericExpression, numericExpression.Text,
  new EventHandler( txtNumericExpr_TextChanged ), new EventHandler( cmdEvaluateNumericExpr_Click ),
  out txtNumericExpr, out cmdEvaluateNumericExpr, out lblNumericExprDesc );
lblNumericExpressionUnits = (Label)
  Add( tabNumericExpr, new Label(), numericExpression.Units, null, 250, 67, 80 );
tabBooleanExpr = AddExpressionPage( "Boolean", booleanExpression, booleanExpression.Text,
  new EventHandler( txtBooleanExpr_TextChanged ), new EventHandler( cmdEvaluateBooleanExpr_Click ),
  out txtBooleanExpr, out cmdEvaluateBooleanExpr, out lblBooleanExprDesc );
AddExpressionPage( "Text", textExpression, textExpression.Text,
  new EventHandler( txtTextExpr_TextChanged ), new EventHandler( cmdEvaluateTextExpr_Click ),
  out txtTextExpr, out cmdEvaluateTextExpr, out lblTextExprDesc );
Add( page, new Label(), "Groups", null, 8, 180, 110 );
Add( page, new Label(), "Functions", null, 125, 180, 110 );
lstExpressionFunctiongroups = (ListBox) Add( page, new ListBox(), "", null, 8, 204, 110 );
lstExpressionFunctions = (ListBox) Add( page, new ListBox(), "", null, 125, 204, 110 );
lblFunctionArguments = (Label) Add( page, new Label(), "", null, 8, 310, 350 );
lblFunctionDesc = (Label) Add( page, new Label(), "", null, 8, 336, 350 );
lblFunctionDesc.Height = 40;
Add( page, new Button(), "Insert", null, 245, 204, 75 ).Click +=
  new EventHandler( cmdInsertFunction_Click );
foreach( ExpressionFunction function in functions )
 if( !lstExpressionFunctiongroups.Items.Contains( function.Group ) )
  lstExpressionFunctiongroups.Items.Add( function.Group );
lstExpressionFunctions.SelectedIndexChanged +=
  new EventHandler( lstExpressionFunctions_SelectedIndexChanged );
lstExpressionFunctiongroups.SelectedIndexChanged +=
  new EventHandler( lstExpressionFunctiongroups_SelectedIndexChanged );
lstExpressionFunctiongroups.SelectedIndex = 0;

// Links tab.
page = AddPage( "Links", "Links copy each value of their source into their destination. "
  +"Enter values in Input1 and Input2, choose which one the link follows and which output "
  +"it writes to.", out groupLinksInfo, out browseLinksInfo, out cmdShowLinksInfo );
group = AddLinkGroup( page, numericLink, 8, out cmbNumericLinkDestination,
  out displayNumericLinkOutput1, out displayNumericLinkOutput2, out lblNumericLinkDesc );
lblNumericLinkUnits = (Label) Add( group, new Label(), numericLink.Units, null, 260, 99, 80 );
AddLinkGroup( page, booleanLink, 144, out cmbBooleanLinkDestination,
              out displayBooleanLinkOutput1, out displayBooleanLinkOutput2, out lblBooleanLinkDesc );
AddLinkGroup( page, textLink, 280, out cmbTextLinkDestination,
              out displayTextLinkOutput1, out displayTextLinkOutput2, out lblTextLinkDesc );

// Date Time tab.
page = AddPage( "Date Time", "The Now channel gives the current date and time every second, in "
  +"the chosen format. Custom takes any DateTime format typed in its box.",
  out groupDateTimeInfo, out browseDateTimeInfo, out cmdShowDateTimeInfo );
string[] labels = { "Short date (d)", "Long date (D)", "Short time (t)", "Long time (T)",
                    "Full (F)", "Sortable (s)", "Universal (u)", "Custom" };
string[] formats = { "d", "D", "t", "T", "F", "s", "u", "Custom" };
for( int i = 0; i < formats.Length; i++ )
 {
 RadioButton radio = (RadioButton)
   Add( page, new RadioButton(), labels[i], formats[i], 8, 8 +i *24, 120 );
 radio.Checked = formats[i] == now.Format;
 radio.CheckedChanged += new EventHandler( setDateTimeFormat );
 }
txtCustomDateTime = (TextBox) Add( page, new TextBox(), "dd/MM/yyyy HH:mm:ss", null, 130, 176, 200 );
txtCustomDateTime.Enabled = false;
txtCustomDateTime.TextChanged += new EventHandler( txtCustomDateTime_TextChanged );
AddDisplay( page, "Now", "Now", null, 8, 210 ).Width = 250;

Closing += new CancelEventHandler( ChannelsDemo_Closing );
Resize += new EventHandler( Demo_Resize );
Size = new Size( 800, 680 );
channelsConfig.Connect();
}
//----------------------------------------------------------------------------

/// <summary>Add a channel to the configuration under its name.</summary>
private Channel AddChannel( Channel channel, string name, string description )
{
channel.Name = name;
channel.Description = description;
channelsConfig.Children.Add( channel );
return channel;
}
//----------------------------------------------------------------------------

/// <summary>Place a control on its parent, tagged with the name of the channel
/// it edits.</summary>
private Control Add( Control parent, Control control, string text, string tag,
                     int x, int y, int width )
{
control.Text = text;
control.Tag = tag;
control.SetBounds( x, y, width, control.Height );
parent.Controls.Add( control );
return control;
}
//----------------------------------------------------------------------------

/// <summary>Place a control for the channel after a label.</summary>
private Control AddLabelled( Control parent, string label, Control control, string text,
                             Channel channel, int x, int y )
{
Add( parent, new Label(), label, null, x, y +3, 70 );
return Add( parent, control, text, channel.Name, x +70, y, 90 );
}
//----------------------------------------------------------------------------

/// <summary>Place a display that follows the source channel and writes what
/// it takes to the destination channel.</summary>
private Display AddDisplay( Control parent, string label, string source, string destination,
                            int x, int y )
{
Add( parent, new Label(), label, null, x, y +3, 70 );
Display display = (Display) Add( parent, new Display(), "", source, x +70, y, 90 );
display.DestinationChannel = (Channel) channelsConfig.Children.GetObject( destination );
display.SourceChannel = (Channel) channelsConfig.Children.GetObject( source );
return display;
}
//----------------------------------------------------------------------------

/// <summary>Place the description and tooltip boxes of a channel and the
/// label that shows its description.</summary>
private Label AddDescription( Control parent, Channel channel, EventHandler setDescription,
                              EventHandler setToolTip, int y )
{
Control box = AddLabelled( parent, "Description", new TextBox(), channel.Description, channel, 8, y );
box.Width = 260;
box.TextChanged += setDescription;
box = AddLabelled( parent, "Tooltip", new TextBox(), channel.ToolTip, channel, 8, y +26 );
box.Width = 260;
box.TextChanged += setToolTip;
return (Label) Add( parent, new Label(), channel.Description, null, 8, y +52, 330 );
}
//----------------------------------------------------------------------------

/// <summary>Add a tab with its information area and the button that shows
/// or hides it.</summary>
private TabPage AddPage( string title, string info, out GroupBox group, out TextBox browse,
                         out Button show )
{
TabPage page = new TabPage( title );
tabControl.TabPages.Add( page );
group = (GroupBox) Add( page, new GroupBox(), "Information", null, 368, 8, 380 );
browse = (TextBox) Add( group, new TextBox(), info, null, 8, 18, 360 );
browse.Multiline = true;
browse.ReadOnly = true;
show = (Button) Add( page, new Button(), "Hide Info", null, 8, 540, 80 );
show.Click += new EventHandler( cmdShowInfo_Click );
return page;
}
//----------------------------------------------------------------------------

/// <summary>Add an inner tab with an expression box, its Evaluate button,
/// the result and the description label.</summary>
private TabPage AddExpressionPage( string title, Channel expression, string text,
                                   EventHandler changed, EventHandler evaluate,
                                   out TextBox box, out Button button, out Label description )
{
TabPage page = new TabPage( title );
tabExpressionTypes.TabPages.Add( page );
box = (TextBox) Add( page, new TextBox(), text, expression.Name, 8, 8, 326 );
box.Multiline = true;
box.Height = 50;
box.TextChanged += changed;
box.Leave += new EventHandler( updateExpression );
button = (Button) Add( page, new Button(), "Evaluate", null, 8, 64, 75 );
button.Click += evaluate;
Display result = (Display) Add( page, new Display(), "", null, 90, 64, 150 );
result.SourceChannel = expression;
description = (Label) Add( page, new Label(), expression.Description, null, 8, 92, 326 );
return page;
}
//----------------------------------------------------------------------------

/// <summary>Add the group of one link: its inputs, the choice of source and
/// destination, the outputs and the description.</summary>
private GroupBox AddLinkGroup( TabPage page, Channel link, int y, out ComboBox destination,
                           out Display output1, out Display output2, out Label description )
{
GroupBox group = (GroupBox) Add( page, new GroupBox(), link.Name, null, 8, y, 350 );
group.Height = 128;
if( link is BooleanLink )
 {
 ( (CheckBox) Add( group, new CheckBox(), "Input1", "BooleanLinkInput1", 8, 18, 120 ) ).CheckedChanged +=
   new EventHandler( setBooleanChannel );
 ( (CheckBox) Add( group, new CheckBox(), "Input2", "BooleanLinkInput2", 180, 18, 120 ) ).CheckedChanged +=
   new EventHandler( setBooleanChannel );
 }
else
 {
 AddDisplay( group, "Input1", null, link.Name +"Input1", 8, 18 );
 AddDisplay( group, "Input2", null, link.Name +"Input2", 180, 18 );
 }
ComboBox source = (ComboBox) AddLabelled( group, "Source", new ComboBox(), "", link, 8, 44 );
destination = (ComboBox) AddLabelled( group, "Destination", new ComboBox(), "", link, 180, 44 );
source.Items.AddRange( new object[] { "Input1", "Input2" } );
destination.Items.AddRange( new object[] { "Output1", "Output2" } );
source.DropDownStyle = destination.DropDownStyle = ComboBoxStyle.DropDownList;
output1 = (Display) AddLabelled( group, "Output1", new Display(), "", link, 8, 70 );
output2 = (Display) AddLabelled( group, "Output2", new Display(), "", link, 180, 70 );
output1.Tag = link.Name +"Output1";
output2.Tag = link.Name +"Output2";
description = (Label) Add( group, new Label(), "", null, 8, 99, 250 );
source.SelectedIndexChanged += new EventHandler( setLinkSource );
destination.SelectedIndexChanged += new EventHandler( setLinkDestination );
source.SelectedIndex = 0;
destination.SelectedIndex = 0;
return group;
}
}
//============================================================================
//============================================================================

 /// <summary>The content of the splash window.</summary>
 public partial class SplashForm
 {
//============================================================================

/// <summary>Add the label that names the program.</summary>
private void InitializeComponent()
{
Label label = new Label();
label.Text = "Channels Demonstration";
label.Font = new Font( FontFamily.GenericSansSerif, 16, FontStyle.Bold );
label.TextAlign = ContentAlignment.MiddleCenter;
label.BorderStyle = BorderStyle.FixedSingle;
label.Size = new Size( 400, 150 );
Controls.Add( label );
}
}
}
