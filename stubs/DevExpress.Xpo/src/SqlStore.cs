// Stand-in for the ORM library's database providers: every connection goes to MariaDB through
// MySqlConnector. A MySql connection string is used as it is; an MSSqlServer one is the stand-in
// for SQL Server: the same MariaDB, with the T-SQL forms the plug-ins send rewritten on the way.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using MySqlConnector;

namespace DevExpress.Xpo
{
    /// <summary>One connection; its commands run one at a time, all in the open transaction if any.</summary>
    internal sealed class SqlStore : IDataStore, ISqlGeneratorFormatter, IDisposable
    {
        readonly MySqlConnection connection;
        readonly bool tsql;
        MySqlTransaction transaction;

        internal SqlStore(MySqlConnection connection, bool tsql, AutoCreateOption autoCreateOption)
        {
            this.connection = connection;
            this.tsql = tsql;
            AutoCreateOption = autoCreateOption;
        }

        public AutoCreateOption AutoCreateOption { get; }
        internal IDbConnection Connection => connection;
        internal TextWriter Log { get; set; }

        internal static SqlStore Open(string connectionString, AutoCreateOption autoCreateOption)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var provider = b.TryGetValue("XpoProvider", out var p) ? p.ToString() : "MySql";
            b.Remove("XpoProvider");
            // Only these two provider names are accepted, so any other XpoProvider value the
            // library knows, such as Postgres, throws NotSupportedException here instead of
            // opening a connection.
            bool tsql = provider.Equals("MSSqlServer", StringComparison.OrdinalIgnoreCase);
            if (!tsql && !provider.Equals("MySql", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Provider not available: " + provider);
            if (tsql)
            {
                // SQL Server keys that MariaDB has no use for; "host\instance" and "host,port" name the host.
                foreach (var key in new[] { "integrated security", "trusted_connection", "multipleactiveresultsets" })
                    b.Remove(key);
                foreach (var key in new[] { "data source", "server" })
                    if (b.TryGetValue(key, out var s))
                    {
                        // A named instance is not resolved the way SQL Server resolves it. For
                        // "db\SQL01,1434" the host becomes "db" and the port becomes 1434, and the
                        // instance name is dropped.
                        var host = s.ToString().Split('\\')[0].Split(',');
                        b[key] = host[0];
                        if (host.Length > 1) b["port"] = host[1];
                    }
            }
            return new SqlStore(new MySqlConnection(b.ConnectionString), tsql, autoCreateOption);
        }

        internal static SqlStore Unwrap(IDataStore store)
        {
            switch (store)
            {
                case SqlStore s: return s;
                case DataStoreLogger l: return Unwrap(l.NestedDataStore);
                case DataStoreSerialized z: return Unwrap(z.NestedDataStore);
                default: throw new NotSupportedException("Unknown data store: " + store);
            }
        }

        internal T Run<T>(string sql, string[] names, object[] values, bool rewrite, Func<MySqlCommand, T> action)
        {
            lock (this)
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                // The rewrite may call TableExists, which runs its own command through Run while
                // this lock is held. C# locks are re-entrant on the same thread, so that check
                // does not block.
                if (rewrite && tsql)
                    sql = TSql.Rewrite(sql, TableExists);
                Log?.WriteLine(sql);
                using (var cmd = new MySqlCommand(sql, connection, transaction))
                {
                    for (int i = 0; names != null && i < names.Length; i++)
                        cmd.Parameters.AddWithValue("@" + names[i].TrimStart('@', ':', '?'), values[i] ?? DBNull.Value);
                    return action(cmd);
                }
            }
        }

        internal SelectStatementResult[] Select(string sql, string[] names, object[] values, bool rewrite = true)
            => Run(sql, names, values, rewrite, cmd =>
            {
                var results = new List<SelectStatementResult>();
                using (var r = cmd.ExecuteReader())
                    do
                    {
                        if (r.FieldCount == 0) continue;
                        var rows = new List<SelectStatementResultRow>();
                        while (r.Read())
                        {
                            var v = new object[r.FieldCount];
                            r.GetValues(v);
                            rows.Add(new SelectStatementResultRow(v.Select(x => x is DBNull ? null : x).ToArray()));
                        }
                        results.Add(new SelectStatementResult(rows.ToArray()) { Names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray() });
                    } while (r.NextResult());
                return results.ToArray();
            });

        int Execute(string sql, params string[] nameValues)
            => Run(sql, nameValues.Where((x, i) => i % 2 == 0).ToArray(), nameValues.Where((x, i) => i % 2 == 1).ToArray<object>(), false, c => c.ExecuteNonQuery());

        bool TableExists(string table)
            => Run("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = @t", new[] { "t" }, new object[] { table }, false, c => Convert.ToInt32(c.ExecuteScalar())) > 0;

        /// <summary>Opens a transaction unless one is open; tells whether it did.</summary>
        internal bool BeginIfNone()
        {
            lock (this)
            {
                if (transaction != null) return false;
                if (connection.State != ConnectionState.Open) connection.Open();
                transaction = connection.BeginTransaction();
                return true;
            }
        }

        internal void End(bool commit)
        {
            lock (this)
            {
                if (transaction == null) return;
                try { if (commit) transaction.Commit(); else transaction.Rollback(); }
                finally { transaction.Dispose(); transaction = null; }
            }
        }

        internal void UpdateSchema(IEnumerable<XPClassInfo> classes)
        {
            foreach (var ci in classes.Where(c => c.IsPersistent))
            {
                var keys = ci.KeyMembers.Select(k => $"`{k.MappingField}`").ToArray();
                Execute($"CREATE TABLE IF NOT EXISTS `{ci.TableName}` ({string.Join(", ", ci.Members.Select(Column))}"
                        + (keys.Length > 0 ? $", PRIMARY KEY ({string.Join(", ", keys)})" : "") + ")");
                var existing = new HashSet<string>(Select("SELECT column_name FROM information_schema.columns WHERE table_schema = DATABASE() AND table_name = @t",
                    new[] { "t" }, new object[] { ci.TableName }, false)[0].Rows.Select(r => r.Values[0].ToString()), StringComparer.OrdinalIgnoreCase);
                foreach (var m in ci.Members.Where(m => !existing.Contains(m.MappingField)))
                    Execute($"ALTER TABLE `{ci.TableName}` ADD {Column(m)}");
            }
        }

        static string Column(XPMemberInfo m)
        {
            var t = Nullable.GetUnderlyingType(m.MemberType) ?? m.MemberType;
            string type = t == typeof(string) ? (m.Size <= 0 || m.Size > 4000 ? "LONGTEXT" : $"VARCHAR({m.Size})")
                : t == typeof(int) || t.IsEnum ? "INT" : t == typeof(long) ? "BIGINT" : t == typeof(short) ? "SMALLINT"
                : t == typeof(byte) ? "TINYINT UNSIGNED" : t == typeof(bool) ? "TINYINT(1)" : t == typeof(decimal) ? "DECIMAL(28,8)"
                : t == typeof(double) ? "DOUBLE" : t == typeof(float) ? "FLOAT" : t == typeof(DateTime) ? "DATETIME"
                : t == typeof(Guid) ? "CHAR(36)" : t == typeof(char) ? "CHAR(1)" : t == typeof(byte[]) ? "LONGBLOB" : "LONGTEXT";
            return $"`{m.MappingField}` {type}{(m.AllowNull ? " NULL" : " NOT NULL")}{(m.IsAutoGenerate ? " AUTO_INCREMENT" : "")}";
        }

        public void Dispose()
        {
            lock (this)
            {
                try { End(false); } catch { }
                connection.Dispose();
            }
        }
    }

    /// <summary>The T-SQL forms the plug-ins send, in MariaDB's words.</summary>
    internal static class TSql
    {
        const RegexOptions RX = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex Guard = new Regex(@"^IF\s+(NOT\s+)?EXISTS\s*\(\s*SELECT\s+\*\s+FROM\s+sysobjects\s+WHERE\s+name\s*=\s*'([^']*)'[^)]*\)\s*", RX);
        static readonly Regex UpdateFrom = new Regex(@"^UPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+(?:\s+(?!INNER\b|LEFT\b|JOIN\b)\w+)?)\s+((?:INNER\s+|LEFT\s+(?:OUTER\s+)?)?JOIN\b.*)$", RX);
        static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?\s+", RX);

        /// <summary>
        /// Drops "dbo." and SET IDENTITY_INSERT; runs an IF [NOT] EXISTS (sysobjects) guard here;
        /// "delete X where" gets its FROM; UPDATE ... FROM ... JOIN becomes UPDATE ... JOIN ... SET;
        /// EXEC becomes CALL; TOP n becomes LIMIT n (inside IN (...) through a derived table).
        /// </summary>
        internal static string Rewrite(string sql, Func<string, bool> tableExists)
        {
            var result = new List<string>();
            foreach (var part in Split(sql))
            {
                var s = Regex.Replace(part, @"\bdbo\.", "", RegexOptions.IgnoreCase).Trim();
                var guard = Guard.Match(s);
                if (guard.Success)
                {
                    if (tableExists(guard.Groups[2].Value) == guard.Groups[1].Success)
                        continue;
                    s = s.Substring(guard.Length);
                }
                // SQL Server needs IDENTITY_INSERT to write explicit identity values, but MariaDB
                // accepts explicit values in an AUTO_INCREMENT column, so the statement is
                // dropped.
                if (s.Length == 0 || Regex.IsMatch(s, @"^SET\s+IDENTITY_INSERT\b", RX))
                    continue;
                s = Regex.Replace(s, @"^EXEC(?:UTE)?\s+(\w+)\s*(.*)$", "CALL $1($2)", RX);
                s = Regex.Replace(s, @"^DELETE\s+(?!FROM\b)(\w+)(\s+WHERE\b)", "DELETE FROM $1$2", RX);
                var u = UpdateFrom.Match(s);
                if (u.Success)
                    s = $"UPDATE {u.Groups[3].Value} {u.Groups[4].Value} SET {u.Groups[2].Value}";
                result.Add(Limit(s));
            }
            // DO 0 is a MariaDB statement that does nothing, so a batch whose statements were all
            // skipped still sends a valid command.
            return result.Count == 0 ? "DO 0" : string.Join(";\n", result);
        }

        static string Limit(string s)
        {
            for (var m = Top.Match(s); m.Success; m = Top.Match(s))
            {
                int end = m.Index + m.Length;
                for (int depth = 0; end < s.Length; end++)
                {
                    char c = s[end];
                    if (c == '\'') { end = s.IndexOf('\'', end + 1); if (end < 0) { end = s.Length; break; } }
                    else if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) break;
                }
                var select = "SELECT " + m.Groups[1].Value + s.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd() + " LIMIT " + m.Groups[2].Value;
                if (Regex.IsMatch(s.Substring(0, m.Index), @"\bIN\s*\(\s*$", RX))
                    select = $"SELECT * FROM ({select}) AS top{m.Index}";
                s = s.Substring(0, m.Index) + select + s.Substring(end);
            }
            return s;
        }

        /// <summary>Statements split at the semicolons outside quotes and parentheses.</summary>
        static IEnumerable<string> Split(string sql)
        {
            var sb = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in sql)
            {
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                else if (!quoted && depth == 0 && c == ';') { yield return sb.ToString(); sb.Clear(); continue; }
                sb.Append(c);
            }
            yield return sb.ToString();
        }
    }
}
