/*
 * Three database cleanup levels, Low to High, each carrying a Localization key; the enum is marked
 * Serializable.
 */
using System;

using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    [Serializable]
    public enum DatabaseCleanupAgression
    {
        [Localization("L0534")]
        Low,

        [Localization("L0535")]
        Normal,

        [Localization("L0536")]
        High,
    }
}
