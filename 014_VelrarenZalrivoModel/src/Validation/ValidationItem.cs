using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model.Validation
{
    /// <summary>
    /// One failed check: the resource name of its message, the property and the offending value.
    /// </summary>
    [DataContract]
    public class ValidationItem
    {
        public ValidationItem(string errorMessage, string propertyName, object value)
        {
            ErrorMessage = errorMessage;
            PropertyName = propertyName;
            Value = value == null ? null : value.ToString();
        }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
