// Stand-in for Silverlight's PageChangingEventArgs (System.ComponentModel, System.Windows.Data.dll).
// Silverlight does not run here: the console compiles against WPF, which does not run under Mono and
// lacks it. A handler of PageChanging sets Cancel to keep the current page.
namespace System.ComponentModel
{
    public sealed class PageChangingEventArgs : CancelEventArgs
    {
        public PageChangingEventArgs(int newPageIndex)
        {
            NewPageIndex = newPageIndex;
        }

        public int NewPageIndex { get; private set; }
    }
}
