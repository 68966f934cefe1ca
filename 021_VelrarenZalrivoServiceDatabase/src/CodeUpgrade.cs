/*
 * Marker attribute carrying no data, allowed at most once per class.
 */
using System;

namespace Velraren.Zalrivo.Service.Database
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CodeUpgrade : Attribute
    {
        public CodeUpgrade()
        {
        }
    }
}
