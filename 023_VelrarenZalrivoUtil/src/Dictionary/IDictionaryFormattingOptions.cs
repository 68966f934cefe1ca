/*
 * Settings for dictionary text: comment-marking characters, key-value separator characters, and a
 * trim flag.
 */
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util.Dictionary
{
    public interface IDictionaryFormattingOptions
    {
        IList<char> CommentDenoteCharacters { get; } 
        IList<char> KVSeparators { get; }
        bool Trim { get; }
    }
}
