/*
 * Writes objects as lines of fields joined by a separator, a tab by default, with an optional
 * header row of property names. The constructor reflects once over the type and keeps its public
 * properties marked DataMember. It skips collection-typed properties and properties whose type is
 * marked DataContract. WriteHeader and WriteObject use that one list in the same order, so header
 * and fields line up. Values use invariant culture, enums are written as integers and nulls as
 * empty fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using log4net;

namespace Velraren.Zalrivo.Util
{
    public class DataContractCsvSerializer: ICustomSerializer
    {
        private readonly Type _type;

        /// <summary>
        /// Filled once by LookupType; its order is the order GetProperties returned.
        /// </summary>
        private IList<PropertyInfo> _propInfos;

        public char Separator { get; set; }

        /// <summary>
        /// Only sets the default separator; the public constructor chains to it.
        /// </summary>
        private DataContractCsvSerializer()   
        {
            Separator = '\t';
        }

        public DataContractCsvSerializer(Type type) : this()
        {
            _type = type;
            LookupType();
        }

        #region Serializer implementation

        public virtual void WriteObject(TextWriter writer, object o)
        {
            // o is read through the properties of _type chosen at construction.
            IEnumerable<string> fields = _propInfos.Select(x => Convert(x.GetValue(o, null)));
            string line = string.Join(Separator.ToString(), fields);

            writer.WriteLine(line);
        }

        public virtual void WriteHeader(TextWriter writer)
        {
            writer.WriteLine(string.Join(Separator.ToString(),
                                         _propInfos.Select(x => x.Name)));
        }
        #endregion

        private void LookupType()
        {
            _propInfos = new List<PropertyInfo>();

            var properties = 
                from property in _type.GetProperties()
                where IsDataMember(property) 
                where !typeof(ICollection).IsAssignableFrom(property.PropertyType)
                where !IsDataContract(property.PropertyType)
                select property;

            foreach (PropertyInfo propertyInfo in properties)
            {
                _propInfos.Add(propertyInfo);
            }
        }

        private static bool IsDataContract(Type type)
        {
            // inherit true, so the attribute on a base class also counts.
            return type.GetCustomAttributes(typeof(DataContractAttribute), true).Count() > 0;
        }

        private static bool IsDataMember(PropertyInfo propertyInfo)
        {
            // inherit false: only the attribute declared on this property counts.
            return propertyInfo.GetCustomAttributes(typeof(DataMemberAttribute), false).Count() > 0;
        }

        private static string Convert(object o)
        {
            // return integer repr. of enum
            object t = o;
            if (o != null && o.GetType().IsEnum)
            {
                // Unboxing to int works for int-based enums; an enum with another underlying type
                // throws InvalidCastException here.
                t = (int) o;
            }

            // Invariant culture keeps 1.5 as "1.5" on any machine; Convert.ToString of null gives
            // an empty string.
            return System.Convert.ToString(t, CultureInfo.InvariantCulture);
        }
    }

    public class DataContractCsvSerializerFactory: ICustomSerializerFactory
    {
        #region ISerializeFactory implementation

        /// <summary>
        /// Each call builds a new serializer, which repeats the reflection over the type.
        /// </summary>
        public ICustomSerializer Create(Type type)
        {
            return new DataContractCsvSerializer(type);
        }
        #endregion
    }
}
