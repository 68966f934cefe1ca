using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// The reflection and DataContract-based implementation of IProgramUpdateManifestParser
	/// interface.
	/// </summary>
	public class DataContractProgramUpdateManifestParser : IProgramUpdateManifestParser {
		/// <summary>
		/// Uses DataContractSerializer to transform given data to business object.
		/// </summary>
		public ZalrivoProductInfo Parse(string source) {
			// The serializer expects the ZalrivoProductInfo data contract root; other XML throws
			// SerializationException.
			var serializer = new DataContractSerializer(typeof (ZalrivoProductInfo));
			// The string is encoded as UTF-8 before reading. A root of another type yields null
			// from the as-cast.
			return serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(source))) as ZalrivoProductInfo;
		}
	}
}
