// Part of the SQL Server stand-in (see Program.cs): runs the T-SQL of schema.sql and of the
// client's requests on a fresh SQLite database, with the little rewriting that SQLite needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// A stored procedure as schema.sql declares it: its parameters and the statements of its body.
    /// </summary>
    public class Procedure
    {
        public List<ProcedureParameter> Parameters = new List<ProcedureParameter>();
        public List<string> Statements = new List<string>();
    }

    public class ProcedureParameter
    {
        public string Name;
        public bool HasDefault;
        public object Default;
        public bool IsOutput;
    }

    /// <summary>
    /// A result column: a TDS INTN of 4 or 8 bytes, or (Length 0) an NVARCHAR.
    /// </summary>
    public class Column
    {
        public string Name;
        public byte Length;
    }

    public class Engine
    {
        private readonly Dictionary<string, Procedure> procedures =
            new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        public string DatabaseFile { get; } = Path.GetTempFileName();

        public Engine(string schemaFile)
        {
            using (SqliteConnection connection = Open())
            {
                Execute(connection, "PRAGMA journal_mode=WAL;", null, null);
                foreach (string batch in Regex.Split(File.ReadAllText(schemaFile), @"^\s*GO\s*$",
                    RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    Match procedure = Regex.Match(batch, @"CREATE\s+PROC(?:EDURE)?\s+(\w+)(.*?)\bAS\b(.*)",
                        RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    if (procedure.Success)
                    {
                        procedures[procedure.Groups[1].Value] = Define(connection, procedure);
                    }
                    else if (batch.Trim().Length > 0)
                    {
                        // With the seed and increment dropped, any numbering of the column follows
                        // SQLite's rules, not the seed and step that SQL Server's IDENTITY keeps.
                        Execute(connection, Regex.Replace(batch, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)",
                            "INTEGER", RegexOptions.IgnoreCase), null, null);
                    }
                }
            }
        }

        public SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + DatabaseFile + ";Pooling=False");
            connection.Open();
            return connection;
        }

        public Procedure Find(string name)
        {
            procedures.TryGetValue(name, out Procedure procedure);
            return procedure;
        }

        private Procedure Define(SqliteConnection connection, Match match)
        {
            Procedure procedure = new Procedure();
            foreach (Match parameter in Regex.Matches(match.Groups[2].Value,
                @"(@\w+)\s+\w+(?:\s*\([^)]*\))?(?:\s*=\s*('[^']*'|[^\s,]+))?(\s+OUT(?:PUT)?\b)?",
                RegexOptions.IgnoreCase))
            {
                string defaultText = parameter.Groups[2].Value;
                procedure.Parameters.Add(new ProcedureParameter
                {
                    Name = parameter.Groups[1].Value,
                    HasDefault = defaultText.Length > 0,
                    Default = defaultText.Length > 0 ? Scalar(connection, "SELECT " + defaultText, null) : null,
                    IsOutput = parameter.Groups[3].Success
                });
            }

            string body = match.Groups[3].Value.Trim();
            Match block = Regex.Match(body, @"^BEGIN\b(.*)\bEND$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (block.Success)
            {
                body = block.Groups[1].Value;
            }
            body = Regex.Replace(body, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            foreach (string statement in body.Split(';'))
            {
                if (statement.Trim().Length > 0)
                {
                    procedure.Statements.Add(statement.Trim());
                }
            }
            return procedure;
        }

        public static object Scalar(SqliteConnection connection, string sql, IDictionary<string, object> variables)
        {
            object value = null;
            Execute(connection, sql, variables, (columns, rows) => value = rows.Count > 0 ? rows[0][0] : null);
            return value;
        }

        /// <summary>
        /// Runs one or more statements with the variables bound, hands each result set to onResult,
        /// and returns the count of rows that the statements changed.
        /// </summary>
        public static int Execute(SqliteConnection connection, string sql, IDictionary<string, object> variables,
            Action<List<Column>, List<object[]>> onResult)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (variables != null)
                {
                    foreach (KeyValuePair<string, object> variable in variables)
                    {
                        command.Parameters.AddWithValue(variable.Key, variable.Value ?? DBNull.Value);
                    }
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0)
                        {
                            continue;
                        }
                        List<Column> columns = new List<Column>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string type = reader.GetDataTypeName(i).ToUpperInvariant();
                            // Only integer types are told apart: every other column, a date or
                            // decimal one included, goes to the client as NVARCHAR text, where SQL
                            // Server sends each column's own type.
                            byte length = type.Contains("BIGINT") ? (byte)8 : type.Contains("INT") ? (byte)4 : (byte)0;
                            columns.Add(new Column { Name = reader.GetName(i), Length = length });
                        }
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        onResult?.Invoke(columns, rows);
                    } while (reader.NextResult());
                    return reader.RecordsAffected;
                }
            }
        }
    }
}
