using System;
using System.ServiceModel;


namespace Velraren.Zalrivo.Service.Core.Exceptions
{
    /// <summary>
    /// Provides methods that handle an exception using the
    /// handler chain specified by the policy.
    /// </summary>
    /// <example>
    /// The following example shows how to configure Exception Manager.
    /// <code>
    ///    IExceptionManager exceptionManager =
    ///          EnterpriseLibraryContainer.Current.GetInstance&lt;IExceptionManager&gt;();
    /// 
    ///    try
    ///    {
    ///      XmlDocument settings = new XmlDocument();
    ///      settings.Load("test.xml");
    ///      return;
    ///    }
    ///    catch (Exception e)
    ///    {
    ///      exceptionManager.Handle(e);
    ///    }
    /// </code>
    /// </example>
    public interface IExceptionManager
    {
        /// <summary>
        /// Turns an exception into a WCF FaultException that can be sent to the client. Handle is
        /// separate from it and returns nothing.
        /// </summary>
        FaultException ProvideFault(Exception e);
        void Handle(Exception e);
    }
}
