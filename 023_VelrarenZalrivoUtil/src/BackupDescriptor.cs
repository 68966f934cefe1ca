/*
 * Writes and reads a small text descriptor of "key = value" lines that holds a database version
 * and a database type. Serialize writes both keys, with the type as its integer value. Deserialize
 * first parses every line into a dictionary. It then requires the version key and treats the type
 * key as optional, falling back to MsSqlServerFull. One malformed line makes the whole read fail.
 * BackupFileNameInternals only holds three name constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Velraren.Zalrivo.Util
{
    public class BackupDescriptor
    {
        const string DB_VERSION_TOKEN = "DB version";
        const string DB_TYPE_TOKEN = "DB type";

        /// <summary>
        /// Ends with "\n" on every platform, and the " = " in it must match the separator Parse
        /// splits on; for example version 5 is written as "DB version = 5\n".
        /// </summary>
        const string KV_FORMAT = "{0} = {1}\n";

        public int DbVersion { get; set; }

        public DbType DbType { get; set; }

        public void Serialize(TextWriter writer)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendFormat(KV_FORMAT, DB_VERSION_TOKEN, DbVersion);
            // Written as a number; Enum.Parse in TryGetDbType accepts that numeric text back.
            builder.AppendFormat(KV_FORMAT, DB_TYPE_TOKEN, (int)DbType);

            writer.Write(builder.ToString());
        }

        public void Deserialize(TextReader reader)
        {
            IDictionary<string, string> cache = Parse(reader);

            // A missing key throws InvalidOperationException from ReadValue, and non-numeric text
            // throws FormatException from int.Parse.
            DbVersion = int.Parse(ReadValue(cache, DB_VERSION_TOKEN));
            DbType = TryGetDbType(cache);
        }

        private IDictionary<string, string> Parse(TextReader reader)
        {
            IDictionary<string, string> cache = new Dictionary<string, string>();

            while (true)
            {
                string line = reader.ReadLine();

                if (line == null)
                {
                    break;
                }

                // With RemoveEmptyEntries a blank line gives no pieces and "key = " gives one, so
                // both are rejected below, as is any line holding " = " twice.
                string[] kv = line.Split(new [] { " = " }, StringSplitOptions.RemoveEmptyEntries);
                if (kv.Length != 2 || string.IsNullOrEmpty(kv[0]) || string.IsNullOrEmpty(kv[1]))
                {
                    throw new InvalidOperationException("Invalid input stream!");
                }

                // A key that appears again overwrites the earlier value.
                cache[kv[0]] = kv[1];
            }

            return cache;
        }

        private static string ReadValue(IDictionary<string, string> cache, string token)
        {
            if (!cache.ContainsKey(token))
            {
                throw new InvalidOperationException("Invalid key!");
            }

            return cache[token];
        }

        private DbType TryGetDbType(IDictionary<string, string> cache)
        {
            string value = null;
            // Used when the descriptor has no type line.
            DbType dbType = DbType.MsSqlServerFull;
            if (cache.TryGetValue(DB_TYPE_TOKEN, out value))
            {
                dbType = (DbType)Enum.Parse(typeof(DbType), value);
            }

            return dbType;
        }
    }

    public class BackupFileNameInternals
    {
        public const string DESCRIPTOR = "descriptor";
        public const string LICENSE = "license";
        public const string DATABASE = "database";
    }
}
