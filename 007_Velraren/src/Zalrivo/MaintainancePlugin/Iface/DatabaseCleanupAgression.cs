/*
 * Defines three database cleanup levels with localization keys and fixed integer values 0 to 2.
 */
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  public enum DatabaseCleanupAgression
  {
    [Localization("L0534")]
    Low = 0,
    [Localization("L0535")]
    Normal = 1,
    [Localization("L0536")]
    High = 2
  }
}
