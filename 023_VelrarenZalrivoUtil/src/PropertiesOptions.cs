/*
 * Default options for properties-style dictionary text: a comment starts with '#' or '!', a key
 * and value are separated by '=' or ':', and entries are not trimmed. All three are settable
 * afterwards.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using Velraren.Zalrivo.Util.Dictionary;

namespace Velraren.Zalrivo.Util
{
    public class PropertiesOptions : IDictionaryFormattingOptions
    {
        /// <summary>
        /// Characters denoting comments.
        /// </summary>
        public IList<char> CommentDenoteCharacters { get; set; }

        public IList<char> KVSeparators { get; set; }

        public bool Trim { get; set; }

        public PropertiesOptions()
        {
            CommentDenoteCharacters = new char[] { '#', '!' };

            KVSeparators = new char[] {'=', ':'};
            Trim = false;
        }
    }
}
#pragma warning restore 1591
