// Part of the SQL Server stand-in (see Program.cs): one client connection, read and answered in
// TDS messages, with its own SQLite connection so that its transaction is its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class Session
    {
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly Engine engine;
        private readonly SqliteConnection connection;
        private long transaction;
        private MemoryStream output;
        private BinaryWriter writer;

        /// <summary>
        /// A parameter value that an RPC request carries.
        /// </summary>
        private class Parameter
        {
            public string Name;
            public byte Status;
            // The length of an INTN value; 0 for text.
            public byte Length;
            public object Value;
        }

        public Session(TcpClient client, Engine engine)
        {
            this.client = client;
            this.engine = engine;
            client.NoDelay = true;
            stream = client.GetStream();
            connection = engine.Open();
        }

        public void Run()
        {
            try
            {
                byte[] header = new byte[8];
                MemoryStream message = new MemoryStream();
                while (true)
                {
                    stream.ReadExactly(header, 0, 8);
                    byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
                    stream.ReadExactly(payload, 0, payload.Length);
                    message.Write(payload, 0, payload.Length);
                    if ((header[1] & 0x01) != 0)
                    {
                        Answer(header[0], message.ToArray());
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException)
            {
                // The client went away; SQLite rolls back whatever it left open.
            }
            finally
            {
                connection.Dispose();
                client.Dispose();
            }
        }

        private void Answer(byte type, byte[] message)
        {
            output = new MemoryStream();
            writer = new BinaryWriter(output, Encoding.Unicode);
            try
            {
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(); break;
                    case 0x01: Batch(message); break;
                    case 0x03: Rpc(message); break;
                    case 0x0E: TransactionRequest(message); break;
                    case 0x06: DoneToken(Done, 0x20, 0); break;
                    default: throw new NotSupportedException("TDS message type " + type + " is not supported.");
                }
            }
            catch (Exception e) when (e is SqliteException || e is NotSupportedException || e is InvalidOperationException)
            {
                Error(e.Message);
                DoneToken(Done, 0x02, 0);
            }
            Send(output.ToArray());
        }

        private void PreLogin()
        {
            // Options VERSION (6 bytes at offset 11) and ENCRYPTION (1 byte at 17): not supported.
            writer.Write(new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF });
            writer.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02 });
        }

        /// <summary>
        /// The login message is not read at all, so the database it names is never switched to,
        /// where SQL Server would open that database for the session.
        /// </summary>
        private void Login()
        {
            EnvChange(7, Collation, new byte[0]);
            Token(0xAD, w =>
            {
                w.Write((byte)0x01);
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BVarChar(w, "SQL Server stand-in");
                w.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
            });
            DoneToken(Done, 0x00, 0);
        }

        private void Batch(byte[] message)
        {
            int start = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            int count = Engine.Execute(connection, sql, null, (columns, rows) => ResultSet(columns, rows, Done));
            DoneToken(Done, count >= 0 ? (ushort)0x10 : (ushort)0x00, Math.Max(count, 0));
        }

        private void Rpc(byte[] message)
        {
            int position = BitConverter.ToInt32(message, 0);
            ushort nameLength = BitConverter.ToUInt16(message, position);
            position += 2;
            string name;
            if (nameLength == 0xFFFF)
            {
                ushort id = BitConverter.ToUInt16(message, position);
                // Of the numbered system procedures only 10, sp_executesql, is known here; any
                // other number ends in the not-found error below, where SQL Server runs
                // sp_prepare, sp_execute and the rest.
                name = id == 10 ? "sp_executesql" : "procedure id " + id;
                position += 2;
            }
            else
            {
                name = Encoding.Unicode.GetString(message, position, nameLength * 2);
                position += nameLength * 2;
            }
            position += 2;
            List<Parameter> parameters = ReadParameters(message, position);

            if (name == "sp_executesql")
            {
                Dictionary<string, object> variables = new Dictionary<string, object>();
                // The second parameter, the declaration of the variables, is not read, so types
                // and OUTPUT marks given there have no effect, unlike in SQL Server.
                for (int i = 2; i < parameters.Count; i++)
                {
                    variables[parameters[i].Name] = parameters[i].Value;
                }
                Statement((string)parameters[0].Value, variables);
                EndProcedure(parameters, variables);
                return;
            }

            Procedure procedure = engine.Find(name);
            if (procedure == null)
            {
                throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            }
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (ProcedureParameter declared in procedure.Parameters)
            {
                Parameter sent = parameters.Find(p => string.Equals(p.Name, declared.Name, StringComparison.OrdinalIgnoreCase));
                // Status bit 0x02 asks for the procedure's default.
                if (sent != null && (sent.Status & 0x02) == 0)
                {
                    values[declared.Name] = sent.Value;
                }
                else if (declared.HasDefault || declared.IsOutput)
                {
                    values[declared.Name] = declared.Default;
                }
                else
                {
                    throw new InvalidOperationException("Procedure or function '" + name + "' expects parameter '" + declared.Name + "', which was not supplied.");
                }
            }
            foreach (string statement in procedure.Statements)
            {
                Match set = Regex.Match(statement, @"^SET\s+(@\w+)\s*=\s*(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (set.Success)
                {
                    values[set.Groups[1].Value] = Engine.Scalar(connection, "SELECT " + set.Groups[2].Value, values);
                    continue;
                }
                Statement(statement, values);
            }
            EndProcedure(parameters, values);
        }

        /// <summary>
        /// One statement of a procedure call: its result sets, or the count of rows it changed.
        /// </summary>
        private void Statement(string sql, Dictionary<string, object> variables)
        {
            int count = Engine.Execute(connection, sql, variables, (columns, rows) => ResultSet(columns, rows, DoneInProc));
            if (count >= 0)
            {
                DoneToken(DoneInProc, 0x11, count);
            }
        }

        /// <summary>
        /// Return status, the values of the output parameters, and the end of the call.
        /// </summary>
        private void EndProcedure(List<Parameter> parameters, Dictionary<string, object> values)
        {
            writer.Write((byte)0x79);
            // The return status is always 0, where SQL Server sends the value of the procedure's
            // RETURN.
            writer.Write(0);
            for (int i = 0; i < parameters.Count; i++)
            {
                Parameter parameter = parameters[i];
                if ((parameter.Status & 0x01) == 0)
                {
                    continue;
                }
                writer.Write((byte)0xAC);
                writer.Write((ushort)i);
                BVarChar(writer, parameter.Name);
                writer.Write((byte)0x01);
                writer.Write(0);
                writer.Write((ushort)0);
                TypeInfo(parameter.Length);
                values.TryGetValue(parameter.Name, out object value);
                Value(parameter.Length, value);
            }
            DoneToken(DoneProc, 0x00, 0);
        }

        private List<Parameter> ReadParameters(byte[] message, int position)
        {
            List<Parameter> parameters = new List<Parameter>();
            while (position < message.Length)
            {
                Parameter parameter = new Parameter();
                int nameLength = message[position++];
                parameter.Name = Encoding.Unicode.GetString(message, position, nameLength * 2);
                position += nameLength * 2;
                parameter.Status = message[position++];
                byte type = message[position++];
                if (type == 0x26)
                {
                    parameter.Length = message[position++];
                    int length = message[position++];
                    parameter.Value = length == 0 ? null
                        : length == 1 ? message[position]
                        : length == 2 ? BitConverter.ToInt16(message, position)
                        : length == 4 ? BitConverter.ToInt32(message, position)
                        : (object)BitConverter.ToInt64(message, position);
                    position += length;
                }
                else if (type == 0xE7 || type == 0xA7 || type == 0xEF || type == 0xAF)
                {
                    // Maximum length and collation, then the value's length in bytes.
                    position += 7;
                    int length = BitConverter.ToUInt16(message, position);
                    position += 2;
                    if (length != 0xFFFF)
                    {
                        parameter.Value = (type & 0x40) != 0
                            ? Encoding.Unicode.GetString(message, position, length)
                            : Encoding.Latin1.GetString(message, position, length);
                        position += length;
                    }
                }
                else
                {
                    // Only INTN and the four character types are read; SQL Server also takes bit,
                    // date, decimal and the other types that SqlClient sends for such values.
                    throw new NotSupportedException("Parameter type " + type + " is not supported.");
                }
                parameters.Add(parameter);
            }
            return parameters;
        }

        private void TransactionRequest(byte[] message)
        {
            int start = BitConverter.ToInt32(message, 0);
            // The isolation level that the request carries is never read, so the level a client
            // asks for has no effect here, unlike in SQL Server.
            switch (BitConverter.ToUInt16(message, start))
            {
                case 5:
                    // BEGIN IMMEDIATE takes SQLite's single write lock on the whole database, so
                    // another session's write transaction waits or fails until this one ends,
                    // where SQL Server locks at row or page level.
                    Engine.Execute(connection, "BEGIN IMMEDIATE;", null, null);
                    transaction++;
                    EnvChange(8, BitConverter.GetBytes(transaction), new byte[0]);
                    break;
                case 7:
                    Engine.Execute(connection, "COMMIT;", null, null);
                    EnvChange(9, new byte[0], BitConverter.GetBytes(transaction));
                    break;
                case 8:
                    Engine.Execute(connection, "ROLLBACK;", null, null);
                    EnvChange(10, new byte[0], BitConverter.GetBytes(transaction));
                    break;
                default:
                    throw new NotSupportedException("Distributed transactions are not supported.");
            }
            DoneToken(Done, 0x00, 0);
        }

        private void ResultSet(List<Column> columns, List<object[]> rows, byte doneToken)
        {
            writer.Write((byte)0x81);
            writer.Write((ushort)columns.Count);
            foreach (Column column in columns)
            {
                writer.Write(0);
                writer.Write((ushort)0x0001);
                TypeInfo(column.Length);
                BVarChar(writer, column.Name);
            }
            foreach (object[] row in rows)
            {
                writer.Write((byte)0xD1);
                for (int i = 0; i < columns.Count; i++)
                {
                    Value(columns[i].Length, row[i]);
                }
            }
            DoneToken(doneToken, 0x11, rows.Count);
        }

        /// <summary>
        /// INTN of the given length, or NVARCHAR(4000) when the length is 0.
        /// </summary>
        private void TypeInfo(byte length)
        {
            if (length > 0)
            {
                writer.Write((byte)0x26);
                writer.Write(length);
                return;
            }
            writer.Write((byte)0xE7);
            writer.Write((ushort)8000);
            writer.Write(Collation);
        }

        private void Value(byte length, object value)
        {
            bool isNull = value == null || value is DBNull;
            if (length == 0)
            {
                byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                writer.Write(isNull ? (ushort)0xFFFF : (ushort)text.Length);
                if (!isNull)
                {
                    writer.Write(text);
                }
            }
            else if (isNull)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write(length);
                long number = Convert.ToInt64(value);
                writer.Write(BitConverter.GetBytes(number), 0, length);
            }
        }

        private void Error(string text)
        {
            Token(0xAA, w =>
            {
                w.Write(50000);
                w.Write((byte)1);
                w.Write((byte)16);
                w.Write((ushort)text.Length);
                w.Write(Encoding.Unicode.GetBytes(text));
                BVarChar(w, "127.0.0.1");
                BVarChar(w, "");
                w.Write(1);
            });
        }

        private void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, w =>
            {
                w.Write(type);
                w.Write((byte)newValue.Length);
                w.Write(newValue);
                w.Write((byte)oldValue.Length);
                w.Write(oldValue);
            });
        }

        private void DoneToken(byte token, ushort status, long count)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write((ushort)0);
            writer.Write(count);
        }

        /// <summary>
        /// A token whose body is preceded by its length in two bytes.
        /// </summary>
        private void Token(byte token, Action<BinaryWriter> body)
        {
            MemoryStream buffer = new MemoryStream();
            body(new BinaryWriter(buffer));
            writer.Write(token);
            writer.Write((ushort)buffer.Length);
            writer.Write(buffer.ToArray());
        }

        private static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        private void Send(byte[] data)
        {
            const int size = 4096;
            byte packet = 1;
            int offset = 0;
            do
            {
                // Replies go in packets of 4096 bytes whatever size the login asked for, and no
                // packet size change is announced.
                int length = Math.Min(size - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                // Every packet carries the same fixed SPID, where SQL Server gives each connection
                // its own.
                stream.Write(new byte[] { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0x00, 0x33, packet++, 0x00 });
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }
    }
}
