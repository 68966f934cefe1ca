using System.Collections.Generic;
using System.IO;
using Velraren.Zalrivo.Util.Dictionary;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// A string dictionary of properties; its text is one "key&lt;separator&gt;value" line per
    /// entry, formatted by the given options.
    /// </summary>
    public class Properties : Dictionary<string, string>
    {
        private readonly PropertiesOptions _options;

        public Properties()
            : this(new PropertiesOptions())
        {
        }

        public Properties(PropertiesOptions options)
        {
            _options = options;
        }

        public override string ToString()
        {
            var writer = new StringWriter();
            new StringDictionaryStream(this, _options).Write(writer);
            return writer.ToString();
        }
    }
}
