/*
 * Builds the common configuration through the factory singleton's DAO and returns whatever Load
 * gives back.
 */
namespace Velraren.Zalrivo.Management.Iface {
	public class CommonConfigurationFactory {
		public static CommonConfiguration LoadCommonConfiguration() {
			var dao = ConfigurationDAOFactory.Instance.GetConfigurationDAO<CommonConfiguration>();
			var configuration = dao.Load();
			
			return configuration;
		}
	}
}
