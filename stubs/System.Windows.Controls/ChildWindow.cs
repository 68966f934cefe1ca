// Stand-in for Silverlight's ChildWindow (System.Windows.Controls). Silverlight does not run here: the
// console compiles against WPF, which does not run under Mono, so the dialog is a WPF Window, which
// already has Show, Closed and Title. What Window lacks is Silverlight's DialogResult: WPF's may only be
// set on a window opened with ShowDialog, while the console opens its dialogs with Show, sets
// DialogResult to close them and reads it in Closed. This DialogResult keeps the value and closes the
// window.
using System;
using System.Windows;

namespace System.Windows.Controls
{
    public class ChildWindow : Window
    {
        private bool? _dialogResult;
        private bool _closed;

        public new bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                if (!_closed)
                {
                    Close();
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            _closed = true;
            base.OnClosed(e);
        }
    }
}
