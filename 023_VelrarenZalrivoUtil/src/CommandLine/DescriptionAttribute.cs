/*
 * Attaches one text to a field; the attribute is not inherited and cannot be applied twice to the
 * same field.
 */
using System;

namespace Velraren.Zalrivo.Util.CommandLine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class DescriptionAttribute : Attribute
    {
        public string Text { get; private set; }
        
        public DescriptionAttribute(string text)
        {
            Text = text;
        }

    }
}
