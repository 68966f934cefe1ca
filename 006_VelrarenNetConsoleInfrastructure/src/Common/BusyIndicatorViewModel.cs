namespace Velraren.Net.Console.Infrastructure.Common
{
    /// <summary>
    /// Counts the pieces of work in progress: each NotifyWorkStarted is matched by one
    /// NotifyWorkDone, and IsBusy stays true until the last one is done.
    /// </summary>
    public class BusyIndicatorViewModel : ObservableObject
    {
        private int _workCount;

        public bool IsBusy
        {
            get { return _workCount > 0; }
        }

        public void NotifyWorkStarted()
        {
            _workCount++;
            if (_workCount == 1)
                RaisePropertyChanged("IsBusy");
        }

        public void NotifyWorkDone()
        {
            // A surplus NotifyWorkDone is ignored, so the count never drops below zero.
            if (_workCount == 0)
                return;

            _workCount--;
            if (_workCount == 0)
                RaisePropertyChanged("IsBusy");
        }
    }
}
