using CommandLine;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Command line options for program
    /// </summary>
    public class ProgramOptions
    {
        /// <summary>
        /// Only this switch is read by Program; the remaining arguments are parsed again as service
        /// options.
        /// </summary>
        [Option("c", "console", HelpText="Run in a console.", Required=false)]
        public bool console = false;        
    }
}
