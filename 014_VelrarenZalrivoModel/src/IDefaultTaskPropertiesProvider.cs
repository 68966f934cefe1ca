using System.Collections.Generic;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// A task type that gives the properties a new job of its type starts with; the task
    /// installer stores them with the task type.
    /// </summary>
    public interface IDefaultTaskPropertiesProvider
    {
        IEnumerable<NativeProperty> GetDefaultProperties();
    }
}
