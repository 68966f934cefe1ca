/*
 * Adds six fixed statements to Data without using the connection: four index drops and two primary
 * key constraint drops. Upgrade1450 gives it the same _drop list that RelationIndexDropCommand
 * then runs.
 */
using System.Data.SqlClient;
using log4net;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    class RelationIndexDropBuilder : Upgrade1450Step
    {
        public override void Go(SqlConnection connection)
        {
            Data.Add("DROP INDEX IX_Name ON [dbo].[NodeGroups]");
            Data.Add("DROP INDEX [IX_FullName] ON [dbo].[NodeLoginRequests]");
            // Primary keys are removed with ALTER TABLE DROP CONSTRAINT rather than DROP INDEX.
            Data.Add("ALTER TABLE VpsVersions DROP CONSTRAINT [PK_VpsVersions]");
            Data.Add("DROP INDEX [IX_ConfigurationClass_ConfigurationItem] ON [dbo].[Configuration]");
            Data.Add("DROP INDEX [IX_UniqueFullNameForUndeleted] ON [dbo].[Nodes]");
            Data.Add("ALTER TABLE ProgramVersions DROP CONSTRAINT [PK_ProgramVersions]");
        }
    }
}
