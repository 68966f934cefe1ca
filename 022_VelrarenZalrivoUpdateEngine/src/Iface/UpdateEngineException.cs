/*
 * Wraps a native call result and return code in an exception. The constructor builds a three-line
 * message: the text, the result in hex and the return code in hex. A return code from 536870912 to
 * 536870946 inclusive, 35 values, is shown by its MirrorWrapper.SetupErrors name; any other value
 * shows "Unknown value!".
 */
using System;
using System.Text;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    public class UpdateEngineException : ApplicationException
    {
        private readonly uint _result;
        private readonly uint _returnCode;
        
        public UpdateEngineException(string message, uint result, uint retCode) 
            : base(new StringBuilder().AppendLine(message).AppendLine(string.Format("Call result: {0:x}", result))
                    .AppendLine(string.Format("Return code: {0:x} ({1})", retCode, (retCode >= 536870912u && retCode <= 536870946u ? ((MirrorWrapper.SetupErrors)retCode).ToString() : "Unknown value!"))).ToString())
        {
            _result = result;
            _returnCode = retCode;
        }

        /// <summary>
        /// Appends the same two lines after the base output, so they appear a second time after the
        /// message.
        /// </summary>
        public override string ToString()
        {
            return new StringBuilder().AppendLine(base.ToString()).AppendLine(string.Format("Call result: {0:x}", _result))
                    .AppendLine(string.Format("Return code: {0:x} ({1})", _returnCode, (_returnCode >= 536870912u && _returnCode <= 536870946u ? ((MirrorWrapper.SetupErrors)_returnCode).ToString() : "Unknown value!"))).ToString();
        }
    }
}
