// Part of the SQL Server Compact 4.0 stand-in (System.Data.SqlServerCe), which no registry serves.
// Turns the T-SQL forms that the project's commands and Entity Framework's SQL Server generator
// produce into SQLite, and gives SQLite the T-SQL function that the structure document calls.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        private static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(\s*(?<n>[@\w]+)\s*\)\s*", RegexOptions.IgnoreCase);
        private static readonly Regex OuterApply = new Regex(@"\s*\bOUTER\s+APPLY\s*\(\s*SELECT\s+TOP\s*\(\s*1\s*\)\s*", RegexOptions.IgnoreCase);
        private static readonly Regex ApplyAlias = new Regex(@"\G\)\s*AS\s*(\[\w+\])", RegexOptions.IgnoreCase);
        private static readonly Regex From = new Regex(@"\G\s+FROM\b", RegexOptions.IgnoreCase);
        private static readonly Regex Column = new Regex(@"^(?<e>.*?)\s+AS\s+(?<n>\[\w+\])\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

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
            return ReplaceTop(ReplaceOuterApply(sql));
        }

        /// <summary>
        /// OUTER APPLY (SELECT TOP (1) a AS [x], … FROM …) AS [t], which SQLite lacks, is dropped from
        /// its FROM clause and each [t].[x] becomes the correlated subquery (SELECT TOP (1) a FROM …).
        /// </summary>
        private static string ReplaceOuterApply(string sql)
        {
            for (Match match = OuterApply.Match(sql); match.Success; match = OuterApply.Match(sql))
            {
                int start = match.Index + match.Length;
                int end = EndOfQuery(sql, start);
                Match alias = ApplyAlias.Match(sql, end);
                int from;
                List<string> columns = SelectList(sql, start, out from);
                string query = sql.Substring(from, end - from);
                sql = sql.Remove(match.Index, alias.Index + alias.Length - match.Index);
                foreach (string column in columns)
                {
                    Match parts = Column.Match(column);
                    sql = sql.Replace(alias.Groups[1].Value + "." + parts.Groups["n"].Value, "(SELECT TOP (1) " + parts.Groups["e"].Value + query + ")");
                }
            }
            return sql;
        }

        /// <summary>The columns of the select list that begins at start, and the position of its FROM.</summary>
        private static List<string> SelectList(string sql, int start, out int from)
        {
            List<string> columns = new List<string>();
            int depth = 0;
            for (int i = start; ; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[')
                {
                    i = sql.IndexOf(c == '[' ? ']' : '\'', i + 1);
                }
                else if (c == '(' || c == ')')
                {
                    depth += c == '(' ? 1 : -1;
                }
                else if (depth == 0 && (c == ',' || From.Match(sql, i).Success))
                {
                    columns.Add(sql.Substring(start, i - start));
                    start = i + 1;
                    if (c != ',')
                    {
                        from = i;
                        return columns;
                    }
                }
            }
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
