// Stand-in for Silverlight's HtmlPage and HtmlWindow (System.Windows.Browser), the browser page that
// hosts a Silverlight program. Silverlight does not run here: the console compiles against WPF, which
// does not run under Mono, as a desktop program with no hosting page. Window.Navigate opens the address
// with the system's handler for it (the default browser for a web address), which always opens a new
// window, so the target name is not used; it returns nothing, as there is no browser window to return.
using System.Diagnostics;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow _window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return _window; }
        }
    }

    public sealed class HtmlWindow
    {
        internal HtmlWindow()
        {
        }

        public void Navigate(Uri navigateToUri, string target)
        {
            if (navigateToUri == null)
            {
                throw new ArgumentNullException("navigateToUri");
            }

            Process.Start(new ProcessStartInfo(navigateToUri.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
