// Stand-in for Silverlight's IPagedCollectionView (System.ComponentModel, System.Windows.Data.dll).
// Silverlight does not run here: the console compiles against WPF, which does not run under Mono and
// has no paged view. The members are those of Silverlight's interface; the console's
// RemoteCollectionView implements all of them and its callers page through it.
using System;

namespace System.ComponentModel
{
    public interface IPagedCollectionView
    {
        bool CanChangePage { get; }

        bool IsPageChanging { get; }

        int ItemCount { get; }

        int PageIndex { get; }

        int PageSize { get; set; }

        int TotalItemCount { get; }

        bool MoveToFirstPage();

        bool MoveToLastPage();

        bool MoveToNextPage();

        bool MoveToPage(int pageIndex);

        bool MoveToPreviousPage();

        event EventHandler<EventArgs> PageChanged;

        event EventHandler<PageChangingEventArgs> PageChanging;
    }
}
