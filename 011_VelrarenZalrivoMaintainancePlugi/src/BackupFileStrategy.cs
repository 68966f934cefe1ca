/*
 * Chooses whether a backup goes to a new file or overwrites an existing one.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public enum BackupFileStrategy
    {
        CreateNew,

        Overwrite
    }
}
