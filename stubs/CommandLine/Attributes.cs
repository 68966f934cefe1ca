// Stand-in for the 1.x Command Line Parser Library: the option attributes that the programs put on
// their option fields and usage methods.
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public string ShortName { get; private set; }
        public string LongName { get; private set; }
        public string HelpText { get; set; }
        public bool Required { get; set; }

        /// <summary>
        /// A CommandLine.Attributes.IDynamicHelpTextProvider type whose text replaces HelpText.
        /// </summary>
        public Type DynamicHelpTextProvider { get; set; }
    }

    /// <summary>
    /// A list option: its one value is split at Separator.
    /// </summary>
    public class OptionListAttribute : OptionAttribute
    {
        public OptionListAttribute(string shortName, string longName)
            : base(shortName, longName)
        {
            Separator = ':';
        }

        public char Separator { get; set; }
    }

    /// <summary>
    /// Marks the method that returns the usage text; -h and --help ask for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class HelpOptionAttribute : Attribute
    {
        public HelpOptionAttribute()
        {
            ShortName = "h";
            LongName = "help";
        }

        public string ShortName { get; private set; }
        public string LongName { get; private set; }
        public string HelpText { get; set; }
    }
}

namespace CommandLine.Attributes
{
    public interface IDynamicHelpTextProvider
    {
        string GenerateHelp();
    }
}
