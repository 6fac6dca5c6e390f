using System;

namespace KineticaRT.Values
{
 /// <summary>One datum held by a channel.</summary>
 public class Value
 {
 /// <summary>The datum itself.</summary>
 public readonly object Datum;
//============================================================================

/// <summary>Holds the datum.</summary>
public Value( object datum )
{
Datum = datum;
}
//----------------------------------------------------------------------------

/// <summary>The text of the datum.</summary>
public override string ToString()
{
return Convert.ToString( Datum );
}
}
//============================================================================

 /// <summary>A number.</summary>
 public class Numeric : Value
 {
/// <summary>Holds the number.</summary>
public Numeric( double number ) : base( number ){}
}
//============================================================================

 /// <summary>A true or false datum.</summary>
 public class Boolean : Value
 {
/// <summary>Holds the truth value.</summary>
public Boolean( bool truth ) : base( truth ){}
}
//============================================================================

 /// <summary>A text.</summary>
 public class Text : Value
 {
/// <summary>Holds the text.</summary>
public Text( string text ) : base( text ){}
}
}
