/*
 * Reads and writes a string dictionary as property-file text with one key, separator and value per
 * line. Read parses each line into the dictionary passed to the constructor and fills it in place.
 * It skips blank and comment lines and throws FileFormatException on a line without a separator or
 * a key already present. Write emits every entry with the first configured separator. Default
 * formatting options are used when none are given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Velraren.Zalrivo.Util.Dictionary
{
    public class StringDictionaryStream
    {
        private IDictionaryFormattingOptions _options;
        private IDictionary<string, string> _dictionary;

        public StringDictionaryStream(IDictionary<string, string> dictionary, IDictionaryFormattingOptions options = null)
        {
            _options = options == null ? new DefaultDictionaryFormattingOptions() : options;
            _dictionary = dictionary;
        }

        public void Read(TextReader reader)
        {
            for (; ; )
            {
                string line = reader.ReadLine();

                if (line == null)
                {
                    break;
                }

                // A throw leaves the lines read before it already in the dictionary.
                ParseLine(line);
            }
        }

        public void Write(TextWriter writer)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (var entry in _dictionary)
            {
                stringBuilder.Append(entry.Key);
                // Only the first separator is written, while ParseLine accepts any of them.
                stringBuilder.Append(_options.KVSeparators[0]);
                stringBuilder.AppendLine(entry.Value);
            }

            writer.Write(stringBuilder.ToString());
        }

        private void ParseLine(string line)
        {
            // A blank line, or one whose first non-blank character is a comment character, is
            // ignored.
            if (string.IsNullOrWhiteSpace(line) || _options.CommentDenoteCharacters.Contains(line.Trim()[0]))
            {
                return;
            }

            // The count of 2 splits at the first separator only; with '=' as a separator, "a=b=c"
            // gives key "a" and value "b=c".
            string[] components = line.Split(_options.KVSeparators.ToArray(), 2);
            if (components.Length != 2)
            {
                throw new FileFormatException("Invalid property file format!");
            }

            // Keys already in the dictionary before Read also count. The check uses the key as
            // read, before the trimming below.
            if (_dictionary.ContainsKey(components[0]))
            {
                throw new FileFormatException("Duplicate key!");
            }

            string key = _options.Trim ? components[0].Trim() : components[0];
            string value = _options.Trim ? components[1].Trim() : components[1];

            _dictionary[key] = value;
        }
    }
}
