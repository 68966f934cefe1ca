using System;
using System.IO;
using Velraren.Net.Util;

#if Net2
#endif

namespace Velraren.Zalrivo.Management.Iface {
	public class ConfigurationDAOFactory {
		private const string COMMON_CONFIG_FILE_NAME = "configuration.ini";

		private static readonly object _syncRoot = new object();

		private static ConfigurationDAOFactory INSTANCE = null;

		public static ConfigurationDAOFactory Instance {
			get {
				lock (_syncRoot) {
					if (INSTANCE == null) {
						INSTANCE = new ConfigurationDAOFactory();
					}
				}

				return INSTANCE;
			}
		}

		public virtual IConfigurationDAO<T> GetConfigurationDAO<T>() where T : IConfigurationClass, new() {
			return (IConfigurationDAO<T>) GetConfigurationDAO(typeof (T));
		}

		public virtual object GetConfigurationDAO(Type type) {
			if (type.Equals(typeof(CommonConfiguration))) {
				var fileName = Path.Combine(ProductPaths.Instance.ProgramData, COMMON_CONFIG_FILE_NAME);
				return new PropertyFileConfigurationDAO<CommonConfiguration>(fileName);
			}
			throw new ArgumentOutOfRangeException("Unsupported configuration type!");
		}
	}
}
