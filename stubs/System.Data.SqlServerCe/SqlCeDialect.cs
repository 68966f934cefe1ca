// Part of the SQL Server Compact 4.0 stand-in (System.Data.SqlServerCe), which no registry serves.
// Turns the T-SQL forms that the project's commands and Entity Framework's SQL Server generator
// produce into SQLite, and gives SQLite the T-SQL function that the structure document calls.
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        private static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(\s*(?<n>[@\w]+)\s*\)\s*", RegexOptions.IgnoreCase);

        private static readonly string[][] Replacements =
        {
            new[] { @"(?-i)(?<![\w'])N'", "'" },
            new[] { @"\[dbo\]\.", "" },
            new[] { @"^(\s*)INSERT\s+\[", "$1INSERT INTO [" },
            new[] { @"^(\s*)DELETE\s+\[", "$1DELETE FROM [" },
            new[] { @"^(\s*(INSERT|UPDATE)\b[^;]*?)\r?\n(SELECT\s)", "$1;\n$3" },
            new[] { @"\bscope_identity\(\)", "last_insert_rowid()" },
            new[] { @"@@ROWCOUNT", "changes()" },
            new[] { @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER" },
            new[] { @"\bcast\(\s*('[^']*')\s+as\s+uniqueidentifier\s*\)", "$1" },
            new[] { @"\bconvert\(\s*datetime2?\s*,\s*('[^']*')\s*,\s*121\s*\)", "$1" },
        };

        public static string ToSqlite(string sql)
        {
            foreach (string[] replacement in Replacements)
            {
                sql = Regex.Replace(sql, replacement[0], replacement[1], RegexOptions.IgnoreCase);
            }
            return ReplaceTop(sql);
        }

        /// <summary>SELECT TOP (n) … becomes SELECT … LIMIT n at the end of the same query.</summary>
        private static string ReplaceTop(string sql)
        {
            MatchCollection matches = Top.Matches(sql);
            StringBuilder result = new StringBuilder(sql);
            for (int m = matches.Count - 1; m >= 0; m--)
            {
                Match match = matches[m];
                int end = EndOfQuery(sql, match.Index + match.Length);
                result.Insert(end, " LIMIT " + match.Groups["n"].Value);
                result.Remove(match.Index, match.Length);
                result.Insert(match.Index, "SELECT " + match.Groups[1].Value);
            }
            return result.ToString();
        }

        /// <summary>The position of the ')' that closes the query's parentheses, or the end of the text.</summary>
        private static int EndOfQuery(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[')
                {
                    char close = c == '[' ? ']' : '\'';
                    i = sql.IndexOf(close, i + 1);
                    if (i < 0)
                    {
                        return sql.Length;
                    }
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && depth-- == 0)
                {
                    return i;
                }
                else if (c == ';' && depth == 0)
                {
                    return i;
                }
            }
            return sql.TrimEnd().Length;
        }

        /// <summary>Makes the T-SQL functions that the structure documents call known to every SQLite connection opened from now on.</summary>
        public static void RegisterFunctions()
        {
            SqliteFunction.RegisterFunction(typeof(NewId));
        }

        /// <summary>T-SQL's NEWID(): a new Guid, as text like every Guid here.</summary>
        [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        private sealed class NewId : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Guid.NewGuid().ToString();
            }
        }
    }
}
