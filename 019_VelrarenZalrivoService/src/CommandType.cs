namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Commands that the program runs instead of the service (option -c); the help lists each
    /// field that has a Description.
    /// </summary>
    public enum CommandType
    {
        [Description("sets a new administrator password, given with -p")]
        Password
    }
}
