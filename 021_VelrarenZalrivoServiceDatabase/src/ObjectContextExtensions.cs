/*
 * Looks up the entity set, in the conceptual model of the context's default container, whose
 * element type has the same short name as entityType, and returns that set's name. Only Type.Name
 * is compared, so namespaces are ignored, and the first set listed wins when two types share a
 * name.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using Velraren.LinqExtensions;


namespace Velraren.Zalrivo.Service.Database
{
    public static class ObjectContextExtensions
    {
        public static string GetEntitySetName(this ObjectContext context, Type entityType)
        {
            EntityContainer container = context.MetadataWorkspace.GetEntityContainer(context.DefaultContainerName,
                                                                                     DataSpace.CSpace);
            EntitySetBase entityInfo = container.BaseEntitySets
                .Where(item => item.ElementType.Name.Equals(entityType.Name))
                .FirstOrDefault();
            return entityInfo.Name;
        }
    }
}
