// One client connection of the SQL Server stand-in: reads TDS messages, runs them on a MariaDB
// connection opened with the client's login, and answers with TDS tokens (MS-TDS).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace SqlServerStandIn
{
    public class TdsSession
    {
        private const int PacketSize = 4096;
        private const ushort DoneFinal = 0x00, DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        private const byte NVarChar = 0xE7;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient _client;
        private readonly string _mysqlServer;
        private NetworkStream _stream;
        private MySqlConnection _connection;
        private string _database = "";
        private long _transaction;
        private byte _packetId;

        public TdsSession(TcpClient client, string mysqlServer)
        {
            _client = client;
            _mysqlServer = mysqlServer;
        }

        public void Run()
        {
            try
            {
                using (_client)
                {
                    _stream = _client.GetStream();
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(out type)) != null && Handle(type, message))
                    {
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (_connection != null)
                    _connection.Dispose();
            }
        }

        private bool Handle(byte type, byte[] message)
        {
            switch (type)
            {
                case 0x12:
                    Send(PreloginResponse());
                    return true;
                case 0x10:
                    return Login(message);
                case 0x01:
                    int headers = BitConverter.ToInt32(message, 0);
                    Send(Execute(Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<KeyValuePair<string, object>>(), false));
                    return true;
                case 0x03:
                    Send(Rpc(message));
                    return true;
                case 0x0E:
                    Send(TransactionRequest(message));
                    return true;
                // Unlike SQL Server, which stops the running request on an attention, this stub
                // cancels nothing and only answers with a DONE carrying the attention bit. Each
                // request has already been answered before the next message is read.
                case 0x06:
                    TokenWriter writer = new TokenWriter();
                    writer.Done(Done, DoneAttention, 0, 0);
                    Send(writer);
                    return true;
                default:
                    return true;
            }
        }

        #region Login

        private static TokenWriter PreloginResponse()
        {
            // options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS; then their data
            TokenWriter writer = new TokenWriter();
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                writer.Write((byte)i);
                writer.Write((byte)(offset >> 8));
                writer.Write((byte)offset);
                writer.Write((byte)0);
                writer.Write((byte)options[i].Length);
                offset += options[i].Length;
            }
            writer.Write((byte)0xFF);
            foreach (byte[] option in options)
                writer.Write(option);
            return writer;
        }

        private static string Login7Field(byte[] message, int position)
        {
            return Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, position), BitConverter.ToUInt16(message, position + 2) * 2);
        }

        private bool Login(byte[] message)
        {
            string user = Login7Field(message, 40);
            // the password's bytes are sent with their halves swapped and XORed with 0xA5
            byte[] password = new byte[BitConverter.ToUInt16(message, 46) * 2];
            for (int i = 0; i < password.Length; i++)
            {
                int b = message[BitConverter.ToUInt16(message, 44) + i] ^ 0xA5;
                password[i] = (byte)((b >> 4) | ((b & 0x0F) << 4));
            }
            string database = Login7Field(message, 68);
            bool featureExtension = (message[27] & 0x10) != 0;

            TokenWriter writer = new TokenWriter();
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder { Server = _mysqlServer, UserID = user, Password = Encoding.Unicode.GetString(password) };
            if (database.Length > 0)
                builder.Database = database;
            try
            {
                _connection = new MySqlConnection(builder.ConnectionString);
                _connection.Open();
            }
            catch (MySqlException ex)
            {
                writer.Error(18456, 14, string.Format("Login failed for user '{0}'. {1}", user, ex.Message));
                writer.Done(Done, DoneError, 0, 0);
                Send(writer);
                return false;
            }
            _database = database;
            writer.EnvChange(1, database, "");
            writer.EnvChange(7, Collation, new byte[0]);
            string programName = "SqlServerStandIn";
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + 1 + programName.Length * 2 + 4));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writer.BVarChar(programName);
            writer.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            // The packet size is always reported as 4096, whatever the client asked for in LOGIN7,
            // whereas SQL Server takes the client's requested size within its limits.
            writer.EnvChange(4, PacketSize.ToString(CultureInfo.InvariantCulture), PacketSize.ToString(CultureInfo.InvariantCulture));
            // The feature extension acknowledgement holds only its terminator, so no feature the
            // client asked for is acknowledged, whereas SQL Server acknowledges the ones it
            // supports.
            if (featureExtension)
                writer.Write(new byte[] { 0xAE, 0xFF });
            writer.Done(Done, DoneFinal, 0, 0);
            Send(writer);
            return true;
        }

        #endregion

        #region Requests

        private TokenWriter Rpc(byte[] message)
        {
            int position = BitConverter.ToInt32(message, 0);
            int nameLength = BitConverter.ToUInt16(message, position);
            position += 2;
            string procedure;
            if (nameLength == 0xFFFF)
            {
                // Of the procedure IDs only 10 is recognised, and any other ID gets an empty name;
                // SQL Server also runs the other well-known IDs, such as its prepare and cursor
                // procedures.
                procedure = BitConverter.ToUInt16(message, position) == 10 ? "sp_executesql" : "";
                position += 2;
            }
            else
            {
                procedure = Encoding.Unicode.GetString(message, position, nameLength * 2);
                position += nameLength * 2;
            }
            position += 2; // option flags
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (position < message.Length)
            {
                int length = message[position++];
                string name = Encoding.Unicode.GetString(message, position, length * 2);
                position += length * 2 + 1; // and the status flags
                parameters.Add(new KeyValuePair<string, object>(name, ReadValue(message, ref position)));
            }

            if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                return Execute((string)parameters[0].Value, parameters.GetRange(2, parameters.Count - 2), true);
            if (procedure.Equals("sp_databases", StringComparison.OrdinalIgnoreCase))
                return Execute("SELECT SCHEMA_NAME AS DATABASE_NAME, NULL AS DATABASE_SIZE, NULL AS REMARKS FROM INFORMATION_SCHEMA.SCHEMATA", parameters, true);
            List<string> names = parameters.ConvertAll(p => p.Key);
            return Execute(string.Format("CALL {0}({1})", procedure, string.Join(",", names)), parameters, true);
        }

        private static object ReadValue(byte[] message, ref int position)
        {
            byte type = message[position++];
            // Only the four character types are read, and any other type throws
            // NotSupportedException, whereas SQL Server accepts parameters of every TDS data type.
            switch (type)
            {
                case NVarChar:
                case 0xEF: // NCHAR
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                    int maxLength = BitConverter.ToUInt16(message, position);
                    position += 2 + 5; // and the collation
                    byte[] data;
                    if (maxLength == 0xFFFF)
                    {
                        data = ReadPartiallyLengthPrefixed(message, ref position);
                    }
                    else
                    {
                        int length = BitConverter.ToUInt16(message, position);
                        position += 2;
                        data = null;
                        if (length != 0xFFFF)
                        {
                            data = new byte[length];
                            Array.Copy(message, position, data, 0, length);
                            position += length;
                        }
                    }
                    if (data == null)
                        return DBNull.Value;
                    return type == NVarChar || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.UTF8.GetString(data);
                default:
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        private static byte[] ReadPartiallyLengthPrefixed(byte[] message, ref int position)
        {
            ulong total = BitConverter.ToUInt64(message, position);
            position += 8;
            if (total == ulong.MaxValue)
                return null;
            MemoryStream data = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(message, position);
                position += 4;
                if (chunk == 0)
                    return data.ToArray();
                data.Write(message, position, chunk);
                position += chunk;
            }
        }

        private TokenWriter TransactionRequest(byte[] message)
        {
            int requestType = BitConverter.ToUInt16(message, BitConverter.ToInt32(message, 0));
            TokenWriter writer = new TokenWriter();
            byte[] descriptor = BitConverter.GetBytes(_transaction);
            try
            {
                // Only begin, commit and rollback are served, and the isolation level and name
                // carried by a begin request are not read; SQL Server also handles the other
                // transaction manager requests, such as save points.
                switch (requestType)
                {
                    case 5:
                        new MySqlCommand("START TRANSACTION", _connection).ExecuteNonQuery();
                        descriptor = BitConverter.GetBytes(++_transaction);
                        writer.EnvChange(8, descriptor, new byte[0]);
                        break;
                    case 7:
                        new MySqlCommand("COMMIT", _connection).ExecuteNonQuery();
                        writer.EnvChange(9, new byte[0], descriptor);
                        break;
                    case 8:
                        new MySqlCommand("ROLLBACK", _connection).ExecuteNonQuery();
                        writer.EnvChange(10, new byte[0], descriptor);
                        break;
                    default:
                        throw new NotSupportedException("transaction manager request " + requestType);
                }
                writer.Done(Done, DoneFinal, 0, 0);
            }
            catch (Exception ex)
            {
                writer.Error(ex is MySqlException ? ((MySqlException)ex).Number : 50000, 16, ex.Message);
                writer.Done(Done, DoneError, 0, 0);
            }
            return writer;
        }

        /// <summary>Runs a statement on MariaDB and answers with its result sets.</summary>
        private TokenWriter Execute(string sql, List<KeyValuePair<string, object>> parameters, bool rpc)
        {
            TokenWriter writer = new TokenWriter();
            try
            {
                string statement = Dialect.Rewrite(sql);
                MySqlCommand command = new MySqlCommand(statement, _connection);
                foreach (KeyValuePair<string, object> parameter in parameters)
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                int affected;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0)
                            continue;
                        byte[] types = writer.ColumnMetadata(reader);
                        long rows = 0;
                        while (reader.Read())
                        {
                            writer.Row(reader, types);
                            rows++;
                        }
                        writer.Done(rpc ? DoneInProc : Done, DoneMore | DoneCount, 0xC1, rows);
                    }
                    while (reader.NextResult());
                    affected = reader.RecordsAffected;
                }
                // The current database is reported only when the whole statement is a lone USE,
                // whereas SQL Server reports every change of database, including one made inside a
                // longer batch or a procedure.
                Match use = Regex.Match(statement, @"^\s*use\s+`?([^`\s;]+)`?\s*;?\s*$", RegexOptions.IgnoreCase);
                if (use.Success)
                {
                    writer.EnvChange(1, use.Groups[1].Value, _database);
                    _database = use.Groups[1].Value;
                }
                if (rpc)
                {
                    // The return status is always 0, and no output parameter values are sent back,
                    // whereas SQL Server returns the procedure's own status and its output
                    // parameters.
                    writer.Write((byte)0x79); // RETURNSTATUS
                    writer.Write(0);
                }
                writer.Done(rpc ? DoneProc : Done, affected >= 0 ? DoneCount : DoneFinal, 0, Math.Max(affected, 0));
            }
            catch (MySqlException ex)
            {
                writer.Error(ex.Number, 16, ex.Message);
                writer.Done(rpc ? DoneProc : Done, DoneError, 0, 0);
            }
            return writer;
        }

        #endregion

        #region Packets

        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header))
                    return null;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(body))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int read = 0; read < buffer.Length;)
            {
                int count = _stream.Read(buffer, read, buffer.Length - read);
                if (count == 0)
                    return false;
                read += count;
            }
            return true;
        }

        /// <summary>Sends a tabular result in packets of at most PacketSize bytes.</summary>
        private void Send(TokenWriter writer)
        {
            byte[] data = writer.ToArray();
            int offset = 0;
            do
            {
                int length = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = ++_packetId;
                Array.Copy(data, offset, packet, 8, length);
                _stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < data.Length);
        }

        #endregion
    }

    /// <summary>Writes TDS tokens, little-endian.</summary>
    public class TokenWriter : BinaryWriter
    {
        public TokenWriter() : base(new MemoryStream(), Encoding.Unicode)
        {
        }

        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }

        public void BVarChar(string value)
        {
            Write((byte)value.Length);
            Write(Encoding.Unicode.GetBytes(value));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Write((byte)0xE3);
            Write((ushort)(3 + (newValue.Length + oldValue.Length) * 2));
            Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Write((byte)0xE3);
            Write((ushort)(3 + newValue.Length + oldValue.Length));
            Write(type);
            Write((byte)newValue.Length);
            Write(newValue);
            Write((byte)oldValue.Length);
            Write(oldValue);
        }

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            Write(token);
            Write(status);
            Write(command);
            Write(rows);
        }

        public void Error(int number, byte severity, string message)
        {
            Write((byte)0xAA);
            Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4));
            Write(number);
            Write((byte)1);
            Write(severity);
            Write((ushort)message.Length);
            Write(Encoding.Unicode.GetBytes(message));
            Write((byte)0);
            Write((byte)0);
            Write(1);
        }

        /// <summary>COLMETADATA: whole numbers as 8-byte INTN, floating point numbers as FLTN,
        /// all else as NVARCHAR(MAX). Returns each column's type.</summary>
        public byte[] ColumnMetadata(MySqlDataReader reader)
        {
            byte[] types = new byte[reader.FieldCount];
            Write((byte)0x81);
            Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                Type type = reader.GetFieldType(i);
                Write(0); // user type
                Write((ushort)0x0001); // nullable
                // SQL Server describes each column with its own type; here a boolean arrives as an
                // 8-byte integer, and dates, decimals and binary data arrive as NVARCHAR(MAX)
                // text.
                if (type == typeof(long) || type == typeof(int) || type == typeof(short) || type == typeof(sbyte) || type == typeof(byte) || type == typeof(uint) || type == typeof(ushort) || type == typeof(bool))
                {
                    types[i] = 0x26;
                    Write(new byte[] { 0x26, 8 });
                }
                else if (type == typeof(double) || type == typeof(float))
                {
                    types[i] = 0x6D;
                    Write(new byte[] { 0x6D, 8 });
                }
                else
                {
                    types[i] = 0xE7;
                    Write((byte)0xE7);
                    Write((ushort)0xFFFF);
                    Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                }
                BVarChar(reader.GetName(i));
            }
            return types;
        }

        public void Row(MySqlDataReader reader, byte[] types)
        {
            Write((byte)0xD1);
            for (int i = 0; i < types.Length; i++)
            {
                object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                if (types[i] == 0x26 || types[i] == 0x6D)
                {
                    Write((byte)(value == null ? 0 : 8));
                    if (value != null && types[i] == 0x26)
                        Write(Convert.ToInt64(value));
                    else if (value != null)
                        Write(Convert.ToDouble(value));
                    continue;
                }
                if (value == null)
                {
                    Write(ulong.MaxValue);
                    continue;
                }
                // Binary values go out as 0x-prefixed hex text and dates as invariant text without
                // fractions of a second, where SQL Server would send both in their binary TDS
                // forms.
                string text = value is byte[] ? "0x" + BitConverter.ToString((byte[])value).Replace("-", "")
                    : value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                byte[] data = Encoding.Unicode.GetBytes(text);
                Write((ulong)data.Length);
                if (data.Length > 0)
                {
                    Write(data.Length);
                    Write(data);
                }
                Write(0);
            }
        }
    }
}
