/*
 * Three ways to form a file name: plain, with a sequence number, or with a date stamp, each
 * carrying a Localization key.
 */
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Iface;
using System;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    [Serializable]
    public enum FileNameType
    {
        [Localization("L0586")]
        FileName,

        [Localization("L0587")]
        FileNameWithSequenceNumber,

        [Localization("L0588")]
        FileNameWithDateStamp
    }
}
