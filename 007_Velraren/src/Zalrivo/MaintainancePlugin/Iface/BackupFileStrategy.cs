/*
 * Declares the two backup file choices, CreateNew and Overwrite.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  public enum BackupFileStrategy
  {
    CreateNew,
    Overwrite
  }
}
