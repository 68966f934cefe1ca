// Stand-in for Silverlight's OpenFileDialog (System.Windows.Controls, in System.Windows.dll).
// Silverlight does not run here: the console compiles against WPF, which does not run under Mono. WPF's
// dialog (Microsoft.Win32.OpenFileDialog) gives a file name where Silverlight's gives File, a FileInfo;
// this one shows WPF's dialog and hands out the chosen file as a FileInfo.
using System.IO;

namespace System.Windows.Controls
{
    public sealed class OpenFileDialog
    {
        private readonly Microsoft.Win32.OpenFileDialog _dialog = new Microsoft.Win32.OpenFileDialog();

        public string Filter
        {
            get { return _dialog.Filter; }
            set { _dialog.Filter = value; }
        }

        // The chosen file, or null while none has been chosen.
        public FileInfo File
        {
            get { return string.IsNullOrEmpty(_dialog.FileName) ? null : new FileInfo(_dialog.FileName); }
        }

        public bool? ShowDialog()
        {
            return _dialog.ShowDialog();
        }
    }
}
