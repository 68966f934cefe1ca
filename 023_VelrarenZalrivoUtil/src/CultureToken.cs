/*
 * Switches the current thread's culture and UI culture for a scope. The constructor records the
 * thread's existing values before replacing them, and Dispose writes the saved values back, so the
 * token belongs in a using block on one thread. The single-argument constructor uses the same
 * culture for both.
 */
namespace Velraren.Zalrivo.Util
{
	using System;
	using System.Globalization;
	using System.Threading;


	public class CultureToken : IDisposable
	{
        private readonly CultureInfo _culture;
	    private readonly CultureInfo _uiCulture;
	    private readonly CultureInfo _cultureBackup;
        private readonly CultureInfo _uiCultureBackup;

        public CultureToken(CultureInfo culture) : this(culture, culture) { }

        public CultureToken(CultureInfo culture, CultureInfo uiCulture)
        {
            _culture = culture;
            _uiCulture = uiCulture;
            _cultureBackup = Thread.CurrentThread.CurrentCulture;
            _uiCultureBackup = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _cultureBackup;
            Thread.CurrentThread.CurrentUICulture = _uiCultureBackup;
        }
	}
}
