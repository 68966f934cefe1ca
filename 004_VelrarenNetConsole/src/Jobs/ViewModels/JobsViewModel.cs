using Velraren.Net.Console.Infrastructure.Common;

namespace Velraren.Net.Console.Jobs.ViewModels
{
    /// <summary>
    /// Data context of the jobs page, which creates it and disposes it when the user leaves the
    /// page. The page binds none of its members.
    /// </summary>
    public class JobsViewModel : ViewModelBase
    {
    }
}
