using System;
using Velraren.Zalrivo.Util.Converters;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// The basic semantics is - fields marked with this attribute are the configuration items.
	/// This allows dynamic way of handling configuration data (for example read/write in INI format).
	/// </summary>
	public class ConfigurationItemAttribute : Attribute {
		/// <summary>
		/// Initializes a new instance of the ConfigurationItemAttribute class whith a given name of configuration item, whether allow empty value and optionally the
        /// encoding of the value.
		/// </summary>
		/// <param name="name">The name of item.</param>
		/// <param name="allowEmpty">If true, the value can be NULL.</param>
		/// <param name="encoding">The Value can be encoded using various encryption
		///		methods. See Encoding for more.</param>
        public ConfigurationItemAttribute(string name, bool allowEmpty, Util.StringEncodeAlgorithm encoding) {
			// Name is the key used in the stored file and matched by Merge.
			Name = name;
			// AllowEmptyValue is only recorded here; nothing in this attribute enforces it.
			AllowEmptyValue = allowEmpty;
			// Encoding is metadata only. Value and Merge do not apply it.
			Encoding = encoding;
		}

	    /// <summary>
		/// Initializes a new instance of the ConfigurationItemAttribute class whith a given name of configuration item, whether allow empty value.
	    /// </summary>
	    /// <param name="name">The name of item.</param>
	    /// <param name="allowEmpty">If true, the value can be NULL.</param>
        public ConfigurationItemAttribute(string name, bool allowEmpty)
            : this(name, allowEmpty, Util.StringEncodeAlgorithm.None)
        {
		}

	    /// <summary>
		/// Initializes a new instance of the ConfigurationItemAttribute class whith a given name of configuration item.
	    /// </summary>
	    /// <param name="name">The name of item.</param>
	    public ConfigurationItemAttribute(string name)
            : this(name, false)
        {	
		}

		/// <summary>
		/// Gets the name of configuration item.
		/// </summary>
		/// <value>The name of item.</value>
		public string Name { get; private set; }

		/// <summary>
		/// Gets a value indicating whether allowed empty value.
		/// </summary>
		/// <value><c>true</c> if allow empty value; otherwise, <c>false</c>.</value>
		public bool AllowEmptyValue { get; private set; }

        /// <summary>
        /// Gets the encoding of the value.
        /// </summary>
        /// <value>The encoding.</value>
        public Util.StringEncodeAlgorithm Encoding { get; private set; } 
	}
}
