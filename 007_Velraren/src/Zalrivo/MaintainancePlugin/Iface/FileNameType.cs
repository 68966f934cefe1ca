/*
 * Defines three file naming choices, each tagged with a localization key; the reports view model
 * lists all of them.
 */
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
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
