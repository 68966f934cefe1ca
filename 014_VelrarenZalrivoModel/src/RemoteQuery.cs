/*
 * A serializable query request: an EditableExpression tree together with paging information. Apply
 * runs that tree against a real IQueryable by handing it to the ExpressionExtensions.Apply method.
 * The KnownType list lets the serializer handle those types wherever they appear in the contract,
 * including QueryTargetBase placeholders.
 */
namespace Velraren.Zalrivo.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;

using Velraren.ExpressionBuilder.Expressions;
using Velraren.Zalrivo.Model.Queries;

[DataContract]
[KnownType(typeof(Shield))]
[KnownType(typeof(QueryTargetBase))]
[KnownType(typeof(SystemMessageLevel))]
[KnownType(typeof(TaskResultStatus))]
public class RemoteQuery
{
    #region Primitive Properties
    [DataMember]
    public PagingInfo PagingInfo { get; set; }
    #endregion

    #region Navigation Properties
    [DataMember]
    public EditableExpression EditableExpression { get; set; }
    #endregion

    public IQueryable<T> Apply<T>(IQueryable<T> target)
    {
        // This rebinds the placeholders inside EditableExpression itself, so the stored expression
        // stays bound to the last target.
        return EditableExpression.Apply(target);
    }

    #region ExtendedProperties
    #endregion
}
}
