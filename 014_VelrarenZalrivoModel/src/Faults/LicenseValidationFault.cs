using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model.Faults
{
    /// <summary>
    /// Returned to clients when an uploaded licence file is refused; the fault's reason text says
    /// why.
    /// </summary>
    [DataContract]
    public class LicenseValidationFault
    {
    }
}
