using System;
using System.Collections.Generic;
using System.Reflection;

namespace Velraren.Messaging
{
  /// <summary>
  /// Message type registrator interface, server version of messaging 
  /// needs an access to the message type dictionary.
  /// </summary>
  public interface IMessageRegistrator
  {
    /// <summary>
    /// Message type dictionary. Type is the message type name, constructor is the message type constructor
    /// for dynamic linking purposes.
    /// </summary>
    Dictionary<string, ConstructorInfo> MessageTypes
    {
      // Only a getter is exposed, so callers can change the entries but cannot replace the
      // dictionary itself.
      get;
    }
  }
}
