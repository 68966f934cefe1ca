/*
 * Supplies fixed default formatting options: '#' or '!' mark comment lines, '=' or ':' separate
 * key from value, and no trimming is done. None of these can be reassigned after construction.
 */
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util.Dictionary
{
    internal class DefaultDictionaryFormattingOptions : IDictionaryFormattingOptions
    {
        public DefaultDictionaryFormattingOptions()
        {
            CommentDenoteCharacters = new[] { '#', '!' };
            KVSeparators = new[] { '=', ':' };
            Trim = false;
        }

        public IList<char> CommentDenoteCharacters
        {
            get; private set;
        }

        public IList<char> KVSeparators
        {
            get; private set;
        }

        public bool Trim
        {
            get; private set;
        }
    }
}
