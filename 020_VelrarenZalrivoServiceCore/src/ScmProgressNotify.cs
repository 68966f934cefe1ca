namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Lets a long start or stop ask the service control manager for more time.
    /// </summary>
    public interface IScmProgressNotify
    {
        void RequestTime();
    }

    /// <summary>
    /// Used when nobody is to be told, e.g. the server runs in the foreground.
    /// </summary>
    public class SafeScmNotify : IScmProgressNotify
    {
        public void RequestTime()
        {
        }
    }
}
