using System;
using Velraren.Zalrivo.Util;


namespace Velraren.Zalrivo.Service.Core.Exceptions
{
    /// <summary>
    /// Provides methods that handle an exceptions.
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
    public interface IExceptionHandler
    {
        /// <summary>
        /// Processes an exception. The interface declares no return value, so any result must come
        /// from side effects.
        /// </summary>
        void Handle(Exception e);
    }
}
