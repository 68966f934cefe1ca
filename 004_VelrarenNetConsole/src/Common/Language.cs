/*
 * Supplies the fixed list of nine selectable languages, each a culture code paired with a display
 * name. The same list also yields the matching CultureInfo objects. Each call builds new objects,
 * so callers get their own collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Velraren.Net.Console.Common
{
	public class Language
	{
		public string LanguageCode { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// Order of the additions is the order shown to the user; the codes must be valid culture
		/// names because GetSupportedCultures passes them to the CultureInfo constructor.
		/// </summary>
		public static ObservableCollection< Language > GetLanguages()
		{
			var result = new ObservableCollection< Language >();

			result.Add( new Language() { LanguageCode = "cs-CZ", Name = "čeština" } );
			result.Add( new Language() { LanguageCode = "en-US", Name = "English" } );
			result.Add( new Language() { LanguageCode = "de-DE", Name = "Deutch" } );
			result.Add( new Language() { LanguageCode = "es-ES", Name = "Español" } );
			result.Add( new Language() { LanguageCode = "fr-FR", Name = "Française" } );
			result.Add( new Language() { LanguageCode = "pl-PL", Name = "Polski" } );
			result.Add( new Language() { LanguageCode = "it-IT", Name = "Italiano" } );
			result.Add( new Language() { LanguageCode = "pt-BR", Name = "português (Brazil)" } );
			result.Add( new Language() { LanguageCode = "zh-TW", Name = "zh-TW" } );

			return result;
		}

		/// <summary>
		/// The cultures of the languages above.
		/// </summary>
		public static IEnumerable< CultureInfo > GetSupportedCultures()
		{
			// The CultureInfo constructor throws for an unknown culture name, so one bad code
			// makes this whole call fail.
			return GetLanguages().Select( l => new CultureInfo( l.LanguageCode ) ).ToList();
		}
	}
}
