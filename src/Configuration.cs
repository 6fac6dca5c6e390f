using System.Collections;
using KineticaRT.Channels;

namespace KineticaRT
{
 /// <summary>The channels of a program, which find one another by name.</summary>
 public class Configuration
 {
 /// <summary>The channels of the program.</summary>
 public readonly ChannelCollection Children;
//============================================================================

/// <summary>Creates an empty configuration.</summary>
public Configuration()
{
Children = new ChannelCollection( this );
}
//----------------------------------------------------------------------------

/// <summary>Connect each channel in the order it was added.</summary>
public void Connect()
{
foreach( Channel channel in Children )
 channel.Connect();
}
}
//============================================================================

 /// <summary>The channels of a configuration.</summary>
 public class ChannelCollection : CollectionBase
 {
 private Configuration configuration;
//============================================================================

/// <summary>Creates the collection of the given configuration.</summary>
public ChannelCollection( Configuration configuration )
{
this.configuration = configuration;
}
//----------------------------------------------------------------------------

/// <summary>Add a channel, which learns its configuration.</summary>
public void Add( Channel channel )
{
channel.Configuration = configuration;
List.Add( channel );
}
//----------------------------------------------------------------------------

/// <summary>The channel with the given name, or null.</summary>
public object GetObject( string name )
{
foreach( Channel channel in List )
 if( channel.Name == name )
  return channel;
return null;
}
}
}
