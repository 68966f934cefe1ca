/*
 * Exercises the product's utility classes one at a time: the settings file parser, the password
 * policy checker, query-string building and encoding, the key/value stream, the circular batching
 * tokenizer, the string resources and the preferred network address. Each test builds its inputs,
 * calls the utility and checks the exact output or the exception it raises. The only state the
 * tests share is the process-wide ProductPaths. The static constructor sets those paths before any
 * test runs, because the parser's default connection string is built from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Velraren.Net.Console.Strings;
using Velraren.Net.Util;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Dictionary;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class UtilTests
    {
        static UtilTests()
        {
            // Without this, Parse(null) below would have no ProgramData folder for its default
            // Compact database path.
            ProductPaths.Initialize(new ZalrivoPaths());
        }

        [Fact]
        public void SettingsFileWrittenByComposeReadsBack()
        {
            var parser = new IniStreamParser();
            // Every value differs from the parser's defaults (Compact type, ownership true), so
            // the round trip cannot pass by falling back on defaults.
            var data = new IniStreamData { ConnectionString = "Data Source=x.sdf", DatabaseType = DbType.MsSqlServerFull, DatabaseOwnership = false };
            var stream = new MemoryStream();
            parser.Compose(data, stream);

            // ToArray copies every written byte into a new stream that starts at position 0, so
            // Parse reads from the beginning without the writer's stream being rewound.
            var read = parser.Parse(new MemoryStream(stream.ToArray()));

            Assert.Equal("Data Source=x.sdf", read.ConnectionString);
            Assert.Equal(DbType.MsSqlServerFull, read.DatabaseType);
            Assert.False(read.DatabaseOwnership);
        }

        [Fact]
        public void SettingsDefaultToTheCompactDatabaseInProgramData()
        {
            // A null stream makes the parser return its default settings instead of reading
            // anything.
            var data = new IniStreamParser().Parse(null);

            Assert.Equal(DbType.MsSqlServerCe, data.DatabaseType);
            Assert.True(data.DatabaseOwnership);
            Assert.Contains(Path.Combine(ProductPaths.Instance.ProgramData, "db.sdf"), data.ConnectionString);
        }

        /// <summary>
        /// In each case exactly one of the three lines is bad: an empty first line, an unknown
        /// database type, or an ownership value that is not a boolean.
        /// </summary>
        [Theory]
        [InlineData("\n1\nTrue\n")]
        [InlineData("cs\nnot-a-type\nTrue\n")]
        [InlineData("cs\n1\nmaybe\n")]
        public void SettingsWithABadLineAreRefused(string text)
        {
            var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));

            Assert.Throws<ParseException>(() => new IniStreamParser().Parse(stream));
        }

        private static Dictionary<string, string> Policy(int length, bool alpha, bool nonAlpha, bool blank)
        {
            // The keys are the exact policy names the checker looks up, and bool.ToString gives
            // "True"/"False".
            return new Dictionary<string, string>
            {
                { "Minimum Length", length.ToString() },
                { "Use alpha-numeric characters", alpha.ToString() },
                { "Use non alpha-numeric characters", nonAlpha.ToString() },
                { "Allow blank password", blank.ToString() },
            };
        }

        [Fact]
        public void PasswordCheckerNamesEachBrokenRule()
        {
            var checker = new PasswordChecker(Policy(6, true, true, false), Strings.ResourceManager);

            // An empty password breaks all four rules. "abc1" breaks two: it has only 4 of the 6
            // required characters and no symbol. "abcdef!" lacks only a digit. "abcde1!" satisfies
            // every rule.
            Assert.Equal(new[] { "L0200", "L0201", "L0202", "L0203" }, checker.GetErrors(""));
            Assert.Equal(new[] { "L0201", "L0203" }, checker.GetErrors("abc1"));
            Assert.Equal(new[] { "L0202" }, checker.GetErrors("abcdef!"));
            Assert.Empty(checker.GetErrors("abcde1!"));
        }

        [Fact]
        public void PasswordCheckerAllowsBlankOnlyWhenThePolicySays()
        {
            var checker = new PasswordChecker(Policy(0, false, false, true), Strings.ResourceManager);

            Assert.Empty(checker.GetErrors(""));
            var policy = Policy(0, false, false, true);
            policy.Remove("Allow blank password");
            // A policy that leaves out a key fails when the checker is constructed, not later in
            // GetErrors.
            Assert.Throws<ArgumentException>(() => new PasswordChecker(policy, Strings.ResourceManager));
        }

        private enum Color { Red, Green, Blue }

        private class Query
        {
            [QueryParameter("name")]
            public string Name { get; set; }

            [QueryParameter("c")]
            public Color Color { get; set; }

            public string Ignored { get; set; }
        }

        private class EmptyQuery
        {
            [QueryParameter("name")]
            public string Name { get; set; }
        }

        [Fact]
        public void QueryStringBuilderTakesTaggedPropertiesAndEnumNumbers()
        {
            var builder = new QueryStringBuilder();

            // The untagged Ignored property is left out, and Blue is written as its number, 2. For
            // new Query() the null Name is omitted and the default Red gives "c=0". EmptyQuery has
            // no pair at all, which throws.
            Assert.Equal("name=n1&c=2", builder.BuildQueryString(new Query { Name = "n1", Color = Color.Blue, Ignored = "x" }));
            Assert.Equal("c=0", builder.BuildQueryString(new Query()));
            Assert.Throws<InvalidOperationException>(() => builder.BuildQueryString(new EmptyQuery()));
        }

        [Fact]
        public void QueryStringUtilEncodesKeysAndValues()
        {
            var nvc = new NameValueCollection { { "a b", "1&2" }, { "k", "x" }, { "k", "y" } };

            // A space becomes '+' and '&' becomes %26. The repeated key k is written once, with
            // its values joined by a comma encoded as %2c.
            Assert.Equal("a+b=1%262&k=x%2cy", QueryStringUtil.ToQueryString(nvc));
        }

        [Fact]
        public void StringDictionaryStreamWritesAndReadsPairs()
        {
            var written = new Dictionary<string, string> { { "a", "1" }, { "b", "x=y" } };
            var writer = new StringWriter();
            new StringDictionaryStream(written).Write(writer);

            var read = new Dictionary<string, string>();
            // Comment and blank lines are skipped, and the value "x=y" shows that only the first
            // '=' splits a line.
            new StringDictionaryStream(read).Read(new StringReader("# comment\n\n" + writer));

            Assert.Equal(written, read);
            // The dictionary already holds "a", so reading a duplicate key throws. A line without
            // '=' throws as well.
            Assert.Throws<FileFormatException>(() => new StringDictionaryStream(read).Read(new StringReader("a=2")));
            Assert.Throws<FileFormatException>(() => new StringDictionaryStream(new Dictionary<string, string>()).Read(new StringReader("novalue")));
        }

        [Fact]
        public void CircularBatchingTokenizerWrapsAround()
        {
            // With 3 items and a batch size of 2, the position carries over between calls: "ab",
            // then 'c' wraps around to 'a', then "bc".
            var tokenizer = new CircularBatchingTokenizer<char>(new[] { 'a', 'b', 'c' }, 2);

            Assert.Equal("ab", new string(tokenizer.Next().ToArray()));
            Assert.Equal("ca", new string(tokenizer.Next().ToArray()));
            Assert.Equal("bc", new string(tokenizer.Next().ToArray()));
            // A batch larger than the collection holds each item once, on every call.
            var larger = new CircularBatchingTokenizer<char>(new[] { 'a', 'b', 'c' }, 5);
            Assert.Equal("abc", new string(larger.Next().ToArray()));
            Assert.Equal("abc", new string(larger.Next().ToArray()));
            // An empty source gives an empty batch instead of looping forever.
            Assert.Empty(new CircularBatchingTokenizer<char>(new char[0], 2).Next());
        }

        [Fact]
        public void StringsResourceAnswersEachNameWithItself()
        {
            // In this build each resource property returns its own name, and Lookup drops the
            // leading '@'.
            Assert.Equal("L0001", Strings.L0001);
            Assert.Equal("L1924", Strings.L1924);
            Assert.Equal("L0285", StringsExtensions.Lookup("@L0285"));
        }

        [Fact]
        public void PreferredAddressIsOfAnAdapterThatIsUpAndNotLoopback()
        {
            // These are the IPv4 addresses of adapters that are up and not loopback, the pool the
            // preferred address should come from.
            var reachable = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPv4Addresses()).ToList();

            var address = new NetworkAdapterBinding(ManagedNetworkType.Active, null, null, null).GetPreferredAddress();

            // Only a machine with such an adapter can show the choice.
            if (reachable.Any())
            {
                Assert.Contains(address, reachable);
            }
        }
    }
}
