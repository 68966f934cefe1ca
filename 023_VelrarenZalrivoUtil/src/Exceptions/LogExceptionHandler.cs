/*
 * Logs each exception it is given at error level, with the exception attached, through log4net.
 */
using System;
using log4net;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public class LogExceptionHandler : IExceptionHandler
    {
        private static ILog _log = LogManager.GetLogger(typeof(LogExceptionHandler));

        public void Handle(Exception e)
        {
            _log.Error("Unhandled exception!", e);
        }
    }
}
