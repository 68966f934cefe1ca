// Stand-in for the 1.x Command Line Parser Library: the usage text that the programs' help methods
// build from a heading, their own lines and the options' attributes.
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CommandLine.Text
{
    public class HeadingInfo
    {
        private readonly string _programName;
        private readonly string _version;

        public HeadingInfo(string programName, string version)
        {
            _programName = programName;
            _version = version;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(_version) ? _programName : _programName + " " + _version;
        }
    }

    public class HelpText
    {
        private readonly StringBuilder _preOptions = new StringBuilder();
        private readonly StringBuilder _options = new StringBuilder();
        private readonly string _heading;

        public HelpText(string heading)
        {
            _heading = heading;
        }

        public HelpText(HeadingInfo heading)
            : this(heading.ToString())
        {
        }

        public void AddPreOptionsLine(string value)
        {
            _preOptions.AppendLine(value);
        }

        /// <summary>
        /// One line for each option of the options object, then the help option by the names that
        /// no option has taken.
        /// </summary>
        public void AddOptions(object options)
        {
            var declared = CommandLineParser.OptionFields(options.GetType()).Values;
            foreach (var option in declared)
            {
                var text = option.DynamicHelpTextProvider != null
                    ? ((Attributes.IDynamicHelpTextProvider)Activator.CreateInstance(option.DynamicHelpTextProvider)).GenerateHelp()
                    : option.HelpText;
                AddOption(option.ShortName, option.LongName, (option.Required ? "Required. " : "") + text);
            }

            var help = options.GetType().GetMethods()
                .SelectMany(m => m.GetCustomAttributes(typeof(HelpOptionAttribute), false))
                .Cast<HelpOptionAttribute>().FirstOrDefault();
            if (help != null)
                AddOption(declared.Any(o => o.ShortName == help.ShortName) ? null : help.ShortName,
                    declared.Any(o => o.LongName == help.LongName) ? null : help.LongName, help.HelpText);
        }

        private void AddOption(string shortName, string longName, string text)
        {
            var names = string.Join(", ", new[] { shortName == null ? null : "-" + shortName, longName == null ? null : "--" + longName }
                .Where(n => n != null));
            // Lines are not wrapped here, whereas the library's HelpText wraps long option text at
            // its display width.
            _options.AppendFormat("  {0,-24} {1}", names, text).AppendLine();
        }

        public override string ToString()
        {
            return _heading + Environment.NewLine + _preOptions + Environment.NewLine + _options;
        }

        public static implicit operator string(HelpText help)
        {
            return help.ToString();
        }
    }
}
