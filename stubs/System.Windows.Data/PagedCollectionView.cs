// Stand-in for Silverlight's PagedCollectionView (System.Windows.Data, System.Windows.Data.dll).
// Silverlight does not run here: the console compiles against WPF, which does not run under Mono. It
// derives from WPF's ListCollectionView, which filters and sorts the same way. What the console uses
// beyond it: a constructor over any IEnumerable, a public CollectionChanged (WPF's is protected) and
// TotalItemCount. The console sets no page size, so the view is one page and TotalItemCount is the
// number of items that pass the filter.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Data
{
    public class PagedCollectionView : ListCollectionView
    {
        public PagedCollectionView(IEnumerable source)
            : base(source as IList ?? source.Cast<object>().ToList())
        {
        }

        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)this).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)this).CollectionChanged -= value; }
        }

        public int TotalItemCount
        {
            get { return Count; }
        }
    }
}
