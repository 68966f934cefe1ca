using System;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    /// <summary>
    /// A deployment step failed outside the setup library calls, so, unlike
    /// UpdateEngineException, there is no call result or return code to carry; the message says
    /// what went wrong.
    /// </summary>
    public class UpdateException : ApplicationException
    {
        public UpdateException(string message)
            : base(message)
        {
        }
    }
}
