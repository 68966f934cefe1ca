/*
 * Checks database helpers in isolation, with no server running. It covers how a code upgrade gets
 * its version and how script text is filled in from a connection and split on GO lines. It also
 * covers the choice of collation from a language code, and how a configuration object turns into a
 * dictionary keyed by its attribute names and is merged back from one. Each test builds its own
 * objects, so no state is shared between them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Database.Helpers;
using Velraren.Zalrivo.Service.Database.Upgrades.MsSql;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void CodeUpgradeVersionComesFromItsClassName()
        {
            // The connection string and flag only satisfy the constructor; the asserted version is
            // the number that the type's name carries.
            Assert.Equal(1430, new Upgrade1430("Data Source=server;Initial Catalog=db", false).Version);
        }

        [Fact]
        public void ScriptBuilderFillsInTheConnectionAndSplitsOnGo()
        {
            var builder = new ScriptBuilder(new SqlConnection("Data Source=server1;Initial Catalog=db1"));

            // Splitting on the GO lines gives "USE [db1]\n", "\nPRINT 'server1'\n" and an empty
            // tail after the last GO; the expected array shows that the newlines around each GO
            // are kept and the empty tail is dropped.
            var parts = builder.Build("USE [%%%DATABASE%%%]\nGO\nPRINT '%%%SERVER%%%'\nGO");

            Assert.Equal(new[] { "USE [db1]\n", "\nPRINT 'server1'\n" }, parts);
        }

        [Fact]
        public void CollationFollowsTheLanguageWithEnglishForOthers()
        {
            Assert.Equal("Czech_CI_AS", CollationHelper.GetCollationFromTwoLetterISOLanguageName("cs"));
            Assert.Equal("Chinese_Taiwan_Stroke_CI_AS", CollationHelper.GetCollationFromTwoLetterISOLanguageName("zn"));
            // Upper-case "CS" falls back like an unknown code, so the lookup is case-sensitive;
            // null takes the same fallback.
            Assert.Equal("Latin1_General_CI_AS", CollationHelper.GetCollationFromTwoLetterISOLanguageName("CS"));
            Assert.Equal("Latin1_General_CI_AS", CollationHelper.GetCollationFromTwoLetterISOLanguageName(null));
        }

        [Fact]
        public void ConfigurationItemsRoundTripThroughTheirAttributeNames()
        {
            var saved = new DatabaseConfiguration { SizeLimit = 1000, WarnThreshold = 90, CheckIndexes = false };

            // Values come back as strings: 1000 becomes "1000" and false becomes "False".
            var items = saved.Items();

            Assert.Equal("Database", saved.Class());
            Assert.Equal("1000", items["Size limit"]);
            Assert.Equal("False", items["Check indexes"]);

            var loaded = new DatabaseConfiguration();
            // Merge returns how many keys matched a field, so a full round trip matches every item
            // that Items produced.
            Assert.Equal(items.Count, loaded.Merge(items));
            Assert.Equal(1000, loaded.SizeLimit);
            Assert.Equal(90, loaded.WarnThreshold);
            Assert.False(loaded.CheckIndexes);
        }

        [Fact]
        public void MergeCountsStaleValuesButSkipsUnknownKeys()
        {
            var configuration = new DatabaseConfiguration();

            // Of three keys, two name real items and count as matches even though one value does
            // not parse; the unparsable threshold leaves its default of 80, and the unknown key is
            // not counted.
            var matches = configuration.Merge(new Dictionary<string, string>
            {
                { "Warning threshold", "not a number" },
                { "Backup timeout (secs)", "30" },
                { "No such item", "1" }
            });

            Assert.Equal(2, matches);
            Assert.Equal(80, configuration.WarnThreshold);
            Assert.Equal(30, configuration.BackupTimeout);
        }

        [Fact]
        public void FieldsWithoutAConfigurationItemAreRefused()
        {
            var field = typeof(DatabaseConfiguration).GetField("SizeLimit");
            var plain = typeof(string).GetField("Empty");

            Assert.Equal("Size limit", field.Name());
            Assert.Null(plain.ConfigurationAttribute());
            Assert.Throws<NotSupportedException>(() => plain.Name());
            // SizeLimit holds a number, so asking for its raw value as a string throws rather than
            // converting.
            Assert.Throws<NotSupportedException>(() => field.RawValue<string>(new DatabaseConfiguration()));
        }
    }
}
