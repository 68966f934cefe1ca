/*
 * Loads and saves one configuration class as a UTF-8 key/value file. Load reads the pairs through
 * StringDictionaryStream and pushes them into a fresh instance with Merge. Save writes the
 * instance's Items dictionary back. Both methods log exceptions and do not rethrow them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Velraren.Zalrivo.Util.Dictionary;
using log4net;

namespace Velraren.Zalrivo.Management.Iface {
	public class PropertyFileConfigurationDAO<T> : IConfigurationDAO<T> where T : IConfigurationClass, new() {
		#region Implementation

		protected static ILog _log = LogManager.GetLogger(typeof (PropertyFileConfigurationDAO<T>));

		private readonly string _fileName;

		public PropertyFileConfigurationDAO(string fileName) {
			_fileName = fileName;
		}

		public T Load() {
			// For a class T, default(T) is null, so a new instance is built; its field
			// initializers remain for any key the file lacks.
			var result = (default(T) != null) ? default(T) : new T();

			try {
				var map = new Dictionary<string, string>();
				_log.DebugFormat("Loading configuration from {0}", _fileName);
				using (var stream = new FileStream(_fileName, FileMode.OpenOrCreate, FileAccess.Read)) 
				using (var reader = new StreamReader(stream, Encoding.UTF8)) {
					new StringDictionaryStream(map, null).Read(reader);
				}

				// Merge throws on a malformed value; the catch then returns the instance with only
				// the keys merged before the failure.
				result.Merge(map);
			}
			catch (Exception e) {
				_log.Error("Unable to load configuration!", e);
			}

			return result;
		}

		public void Save(T configuration) {
			try {
				// Passing true keeps obsolete items, so saving does not drop them from the file.
				var dictionaryStream = new StringDictionaryStream(configuration.Items(true), null);
				_log.DebugFormat("Saving configuration to {0}", _fileName);
				// FileMode.Create truncates an existing file, so the file ends up holding exactly
				// the current Items.
				using (Stream stream = new FileStream(_fileName, FileMode.Create, FileAccess.Write))
				using (var writer = new StreamWriter(stream, Encoding.UTF8)) {
					dictionaryStream.Write(writer);
					writer.Flush();
				}
			}
			catch (Exception e) {
				_log.Error("Unable to save configuration!", e);
			}
		}

		#endregion
	}
}
