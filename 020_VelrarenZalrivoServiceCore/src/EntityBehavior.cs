using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// An entity paired with what happened to it, so a change notice can carry additions,
    /// updates and removals in one list.
    /// </summary>
    [DataContract(Name = "EntityBehaviorOf{0}")]
    public class EntityBehavior<T>
    {
        [DataMember]
        public T Entity { get; set; }

        /// <summary>
        /// Added, Modified or Deleted.
        /// </summary>
        [DataMember]
        public ObjectState Behavior { get; set; }
    }
}
