/*
 * Defines three cleanup levels, each tagged with a localization key and fixed at 0, 1 and 2.
 */
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  public enum CleanupAgressionLevel
  {
    [Localization("L0757")]
    Low = 0,
    [Localization("L0758")]
    Normal = 1,
    [Localization("L0759")]
    High = 2
  }
}
