// Stand-in for the 1.x Command Line Parser Library: the parser fills the fields of an options
// object from "-x value", "-xvalue", "--name value" and "--name=value"; a bool option is a switch.
// An option that the class does not declare fails the parse unless IgnoreUnknownArguments is set,
// with which one command line may fill several options classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    public class CommandLineParserSettings
    {
        public bool CaseSensitive { get; set; }
        public TextWriter HelpWriter { get; set; }
        public bool IgnoreUnknownArguments { get; set; }
    }

    public interface ICommandLineParser
    {
        bool ParseArguments(string[] args, object options);
    }

    public class CommandLineParser : ICommandLineParser
    {
        private readonly CommandLineParserSettings _settings;

        public CommandLineParser(CommandLineParserSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Returns false, after writing the usage text to the HelpWriter, when help is asked for,
        /// an option is unknown or has no valid value, or a required option is missing.
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            var fields = OptionFields(options.GetType());
            var helpMethod = options.GetType().GetMethods().FirstOrDefault(m => m.IsDefined(typeof(HelpOptionAttribute), false));
            var help = helpMethod == null ? null : (HelpOptionAttribute)helpMethod.GetCustomAttributes(typeof(HelpOptionAttribute), false)[0];
            var given = new HashSet<FieldInfo>();
            var ok = true;
            for (var i = 0; i < args.Length && ok; i++)
            {
                string name, value = null;
                var isLong = args[i].StartsWith("--");
                if (isLong)
                {
                    name = args[i].Substring(2);
                    var eq = name.IndexOf('=');
                    if (eq >= 0)
                    {
                        value = name.Substring(eq + 1);
                        name = name.Substring(0, eq);
                    }
                }
                else if (args[i].Length > 1 && args[i][0] == '-')
                {
                    name = args[i].Substring(1, 1);
                    if (args[i].Length > 2)
                        value = args[i].Substring(2);
                }
                else
                {
                    continue;
                }

                var field = fields.FirstOrDefault(f => Matches(isLong ? f.Value.LongName : f.Value.ShortName, name)).Key;
                if (field == null)
                {
                    // The help names ask for help unless an option of the class has taken them.
                    ok = (help == null || !Matches(isLong ? help.LongName : help.ShortName, name)) && _settings.IgnoreUnknownArguments;
                }
                else if (field.FieldType == typeof(bool))
                {
                    ok = value == null;
                    field.SetValue(options, true);
                    given.Add(field);
                }
                else
                {
                    if (value == null && i + 1 < args.Length)
                        value = args[++i];
                    ok = value != null && TrySet(options, field, fields[field], value);
                    given.Add(field);
                }
            }

            ok = ok && fields.Where(f => f.Value.Required).All(f => given.Contains(f.Key));
            if (!ok && helpMethod != null && _settings.HelpWriter != null)
            {
                _settings.HelpWriter.WriteLine(helpMethod.Invoke(options, null));
            }

            return ok;
        }

        internal static Dictionary<FieldInfo, OptionAttribute> OptionFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.IsDefined(typeof(OptionAttribute), true))
                .ToDictionary(f => f, f => (OptionAttribute)f.GetCustomAttributes(typeof(OptionAttribute), true)[0]);
        }

        private bool Matches(string optionName, string name)
        {
            return optionName != null && string.Equals(optionName, name,
                _settings.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        private static bool TrySet(object options, FieldInfo field, OptionAttribute option, string value)
        {
            var type = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
            try
            {
                object converted;
                if (option is OptionListAttribute)
                    converted = value.Split(((OptionListAttribute)option).Separator).ToList();
                else if (type.IsEnum)
                    converted = Enum.Parse(type, value, true);
                else
                    converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                field.SetValue(options, converted);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
