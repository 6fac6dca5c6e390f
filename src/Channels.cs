using System;
using System.Collections;
using System.Data;
using KineticaRT.Values;

namespace KineticaRT.Channels
{
 /// <summary>A named value that tells when it is set.</summary>
 public class Channel
 {
 /// <summary>The name under which other channels find this one.</summary>
 public string Name = "";
 /// <summary>What the channel stands for.</summary>
 public string Description = "";
 /// <summary>The tip shown over a display of the channel.</summary>
 public string ToolTip = "";
 /// <summary>The configuration that holds the channel.</summary>
 public Configuration Configuration;
 /// <summary>Raised when the value is set and when the channel connects.</summary>
 public event EventHandler ValueChanged;
 private Value value;
//============================================================================

/// <summary>The value of the channel; setting it raises ValueChanged.</summary>
public virtual Value Value
{
get { return value; }
set
 {
 this.value = value;
 Announce();
 }
}
//----------------------------------------------------------------------------

/// <summary>Raise ValueChanged again, so that displays show the properties
/// just changed.</summary>
public virtual void Connect()
{
Announce();
}
//----------------------------------------------------------------------------

/// <summary>Raise ValueChanged.</summary>
protected void Announce()
{
if( ValueChanged != null )
 ValueChanged( this, EventArgs.Empty );
}
//----------------------------------------------------------------------------

/// <summary>The value read from a typed entry.</summary>
public virtual Value Parse( string text )
{
return new Text( text );
}
//----------------------------------------------------------------------------

/// <summary>The text of the value.</summary>
public override string ToString()
{
return value == null ? "" : value.ToString();
}
}
//============================================================================

 /// <summary>A channel whose value is a number.</summary>
 public class NumericChannel : Channel
 {
 /// <summary>The least number the channel holds.</summary>
 public double Minimum = Double.NegativeInfinity;
 /// <summary>The greatest number the channel holds.</summary>
 public double Maximum = Double.PositiveInfinity;
 /// <summary>The units shown after the number.</summary>
 public string Units = "";
 /// <summary>The format of the number.</summary>
 public string Format = "F";
 /// <summary>The precision of a one letter standard format.</summary>
 public int DecimalDigits = 2;
//============================================================================

/// <summary>The value, a number set being kept between Minimum and
/// Maximum.</summary>
public override Value Value
{
get { return base.Value; }
set
 {
 if( value != null && value.Datum is double )
  value = new Numeric( Math.Max( Minimum, Math.Min( Maximum, (double) value.Datum ) ) );
 base.Value = value;
 }
}
//----------------------------------------------------------------------------

/// <summary>The number read from a typed entry.</summary>
public override Value Parse( string text )
{
return new Numeric( Double.Parse( text ) );
}
//----------------------------------------------------------------------------

/// <summary>The number in Format, then the Units.</summary>
public override string ToString()
{
if( Value == null || !( Value.Datum is double ) )
 return base.ToString();
double number = (double) Value.Datum;
string format = Format;
if( Format.Length == 1 && Char.IsLetter( Format, 0 ) )
 format += Math.Max( 0, Math.Min( 99, DecimalDigits ) );
string text;
// Decimal and hexadecimal take a whole number only.
if( Format == "D" || Format == "X" )
 text = ( (long) Math.Round( number ) ).ToString( format );
else
 text = number.ToString( format );
return ( text +" " +Units ).TrimEnd();
}
}
//============================================================================

 /// <summary>A channel whose value is true or false.</summary>
 public class BooleanChannel : Channel
 {
 /// <summary>The text shown for true.</summary>
 public string TrueText = "True";
 /// <summary>The text shown for false.</summary>
 public string FalseText = "False";
//============================================================================

/// <summary>TrueText or FalseText, as the value is.</summary>
public override string ToString()
{
if( Value != null && Value.Datum is bool )
 return (bool) Value.Datum ? TrueText : FalseText;
return base.ToString();
}
}
//============================================================================

 /// <summary>A channel whose value is a text.</summary>
 public class TextChannel : Channel {}
//============================================================================

 /// <summary>A number that holds what is set.</summary>
 public class NumericVariable : NumericChannel {}

 /// <summary>A truth value that holds what is set.</summary>
 public class BooleanVariable : BooleanChannel {}

 /// <summary>A text that holds what is set.</summary>
 public class TextVariable : TextChannel {}
//============================================================================

 /// <summary>Evaluates the expressions of the three expression kinds.</summary>
 internal class Expression
 {
//============================================================================

/// <summary>The value of the text over the other channels of the
/// configuration, each under its name, or the message of its error.</summary>
/// <param name='expression'>The channel that evaluates.</param>
/// <param name='text'>The expression.</param>
/// <param name='type'>The type of the result.</param>
public static Value Evaluate( Channel expression, string text, Type type )
{
try
 {
 DataTable table = new DataTable();
 ArrayList data = new ArrayList();
 foreach( Channel channel in expression.Configuration.Children )
  if( channel != expression && channel.Value != null &&
      !Convert.IsDBNull( channel.Value.Datum ) )
   {
   table.Columns.Add( channel.Name, channel.Value.Datum.GetType() );
   data.Add( channel.Value.Datum );
   }
 table.Rows.Add( data.ToArray() );
 return new Value( table.Rows[0][ table.Columns.Add( null, type, text ) ] );
 }
catch( Exception e )
 {
 return new Text( e.Message );
 }
}
}
//============================================================================

 /// <summary>A number computed from the other channels.</summary>
 public class NumericExpression : NumericChannel
 {
 /// <summary>The expression.</summary>
 public string Text = "";
//============================================================================

/// <summary>Evaluate the expression and announce its value.</summary>
public override void Connect()
{
Value = Expression.Evaluate( this, Text, typeof( double ) );
}
}
//============================================================================

 /// <summary>A truth value computed from the other channels.</summary>
 public class BooleanExpression : BooleanChannel
 {
 /// <summary>The expression.</summary>
 public string Text = "";
//============================================================================

/// <summary>Evaluate the expression and announce its value.</summary>
public override void Connect()
{
Value = Expression.Evaluate( this, Text, typeof( bool ) );
}
}
//============================================================================

 /// <summary>A text computed from the other channels.</summary>
 public class TextExpression : TextChannel
 {
 /// <summary>The expression.</summary>
 public string Text = "";
//============================================================================

/// <summary>Evaluate the expression and announce its value.</summary>
public override void Connect()
{
Value = Expression.Evaluate( this, Text, typeof( string ) );
}
}
//============================================================================

 /// <summary>A function of the expression language.</summary>
 public class ExpressionFunction
 {
 /// <summary>The name, its arguments, what it does and its group.</summary>
 public string Name, Arguments, Description, Group;
 /// <summary>The functions of the expression language, grouped.</summary>
 public static readonly ExpressionFunction[] Functions = {
  new ExpressionFunction( "Logical", "IIF", "( expression, truepart, falsepart )",
                          "truepart if the expression is true, else falsepart." ),
  new ExpressionFunction( "Logical", "ISNULL", "( expression, replacement )",
                          "The expression, or the replacement where it has no value." ),
  new ExpressionFunction( "Text", "LEN", "( text )", "The number of characters of the text." ),
  new ExpressionFunction( "Text", "TRIM", "( text )",
                          "The text without its leading and trailing blanks." ),
  new ExpressionFunction( "Text", "SUBSTRING", "( text, start, length )",
                          "length characters of the text from start, the first being 1." ),
  new ExpressionFunction( "Conversion", "CONVERT", "( expression, 'System.Double' )",
                          "The expression converted to the named .NET type." ) };
//============================================================================

/// <summary>Describes one function.</summary>
public ExpressionFunction( string group, string name, string arguments,
                           string description )
{
Group = group;
Name = name;
Arguments = arguments;
Description = description;
}
//----------------------------------------------------------------------------

/// <summary>The name of the function.</summary>
public override string ToString()
{
return Name;
}
}
//============================================================================

 /// <summary>Copies each value of a source channel into a link and its
 /// destination, for the three link kinds.</summary>
 internal class Follower
 {
 private Channel link;
 private Channel source;
 private Channel destination;
//============================================================================

/// <summary>Stop following the former source and from now on copy the
/// named source into the link and the named destination.</summary>
public void Connect( Channel link, string sourceName, string destinationName )
{
this.link = link;
if( source != null )
 source.ValueChanged -= new EventHandler( Copy );
source = (Channel) link.Configuration.Children.GetObject( sourceName );
destination = (Channel) link.Configuration.Children.GetObject( destinationName );
if( source != null )
 {
 source.ValueChanged += new EventHandler( Copy );
 Copy( source, EventArgs.Empty );
 }
}
//----------------------------------------------------------------------------

/// <summary>Copy the source value into the link and the destination.</summary>
private void Copy( object sender, EventArgs e )
{
link.Value = source.Value;
if( destination != null )
 destination.Value = source.Value;
}
}
//============================================================================

 /// <summary>A number copied from one channel to another.</summary>
 public class NumericLink : NumericChannel
 {
 /// <summary>The names of the source and destination channels.</summary>
 public string Source, Destination;
 private Follower follower = new Follower();
//============================================================================

/// <summary>Follow the source, writing to the destination.</summary>
public override void Connect()
{
follower.Connect( this, Source, Destination );
}
}
//============================================================================

 /// <summary>A truth value copied from one channel to another.</summary>
 public class BooleanLink : BooleanChannel
 {
 /// <summary>The names of the source and destination channels.</summary>
 public string Source, Destination;
 private Follower follower = new Follower();
//============================================================================

/// <summary>Follow the source, writing to the destination.</summary>
public override void Connect()
{
follower.Connect( this, Source, Destination );
}
}
//============================================================================

 /// <summary>A text copied from one channel to another.</summary>
 public class TextLink : TextChannel
 {
 /// <summary>The names of the source and destination channels.</summary>
 public string Source, Destination;
 private Follower follower = new Follower();
//============================================================================

/// <summary>Follow the source, writing to the destination.</summary>
public override void Connect()
{
follower.Connect( this, Source, Destination );
}
}
}
