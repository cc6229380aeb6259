// Stand-in for SQL Server, which can't be had here. It listens on 127.0.0.1 and speaks enough
// TDS 7.4 for System.Data.SqlClient (PRELOGIN without encryption, LOGIN7 accepting any login,
// SQL batches, transaction manager requests and attention), and hands the real work on to SQLite.
// Each client connection gets its own SQLite connection on one database file; a new file is
// created from the station schema. Only three T-SQL forms that SQLite lacks are rewritten:
// DELETE without FROM, UPDATE ... FROM with the target named again under an alias, and RIGHT(s, n).
// Usage: SqlServer <port> <database file> <schema file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public static class Program
    {
        const int PacketSize = 4096;
        static string connectionString;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string dbFile = Path.GetFullPath(args.Length > 1 ? args[1] : "ptl.db");
            string schema = args.Length > 2 ? args[2] : null;
            connectionString = new SqliteConnectionStringBuilder { DataSource = dbFile, DefaultTimeout = 30 }.ToString();
            bool fresh = !File.Exists(dbFile);
            using (var db = new SqliteConnection(connectionString))
            {
                db.Open();
                Execute(db, "PRAGMA journal_mode=WAL");
                if (fresh && schema != null)
                {
                    Execute(db, File.ReadAllText(schema));
                    Console.WriteLine("created " + dbFile + " from " + schema);
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", database " + dbFile);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Execute(SqliteConnection db, string sql)
        {
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (var db = new SqliteConnection(connectionString))
            {
                db.Open();
                SqliteTransaction tran = null;
                long tranId = 0;
                try
                {
                    while (true)
                    {
                        byte type;
                        byte status;
                        byte[] msg = ReadMessage(stream, out type, out status);
                        if (msg == null) break;
                        if ((status & 0x08) != 0 && tran != null)
                        {
                            // RESETCONNECTION: a pooled connection is handed out again.
                            tran.Rollback();
                            tran = null;
                        }
                        var reply = new MemoryStream();
                        switch (type)
                        {
                            case 0x12:
                                PreLogin(reply);
                                break;
                            case 0x10:
                                LoginAck(reply);
                                break;
                            case 0x01:
                                Batch(db, tran, Encoding.Unicode.GetString(msg, HeadersLength(msg), msg.Length - HeadersLength(msg)), reply);
                                break;
                            case 0x0E:
                                Transaction(db, ref tran, ref tranId, msg, reply);
                                break;
                            case 0x06:
                                // Messages on a connection are handled one at a time, so an
                                // attention is read only after the previous batch has finished and
                                // cancels nothing. SQL Server instead stops the running batch.
                                Done(reply, 0x20, 0);
                                break;
                            // Other request types, among them the RPC requests SqlClient sends for
                            // parameterized commands and stored procedures, get an error here,
                            // while SQL Server runs them.
                            default:
                                Error(reply, 0, "TDS packet type " + type + " is not supported by the stand-in");
                                Done(reply, 0x02, 0);
                                break;
                        }
                        Send(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                }
                catch (SocketException)
                {
                }
                if (tran != null) tran.Rollback();
            }
        }

        static byte[] ReadMessage(Stream stream, out byte type, out byte status)
        {
            var body = new MemoryStream();
            type = 0;
            status = 0;
            while (true)
            {
                byte[] header = ReadExactly(stream, 8);
                if (header == null) return null;
                type = header[0];
                status |= header[1];
                int length = header[2] << 8 | header[3];
                byte[] data = ReadExactly(stream, length - 8);
                if (data == null) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + chunk == data.Length;
                int length = chunk + 8;
                var packet = new byte[length];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(length >> 8);
                packet[3] = (byte)length;
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, chunk);
                stream.Write(packet, 0, length);
                offset += chunk;
            } while (offset < data.Length);
            stream.Flush();
        }

        static int HeadersLength(byte[] msg)
        {
            return msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : 0;
        }

        static void PreLogin(MemoryStream reply)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator.
            byte[] options = { 0x00, 0x01, 0x02, 0x03, 0x04 };
            byte[][] values =
            {
                new byte[] { 11, 0, 0, 0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[] { 0, 0, 0, 0 },
                new byte[] { 0x00 },
            };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.WriteByte(options[i]);
                reply.WriteByte((byte)(offset >> 8));
                reply.WriteByte((byte)offset);
                reply.WriteByte(0);
                reply.WriteByte((byte)values[i].Length);
                offset += values[i].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] v in values) reply.Write(v, 0, v.Length);
        }

        static void LoginAck(MemoryStream reply)
        {
            EnvChange(reply, 1, BVarChar("PTL"), BVarChar("master"));
            EnvChange(reply, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
            var ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            byte[] name = BVarChar("SQL Server stand-in");
            ack.Write(name, 0, name.Length);
            ack.Write(new byte[] { 11, 0, 0, 0 }, 0, 4);
            Token(reply, 0xAD, ack.ToArray());
            Done(reply, 0, 0);
        }

        static void Transaction(SqliteConnection db, ref SqliteTransaction tran, ref long tranId, byte[] msg, MemoryStream reply)
        {
            int request = BitConverter.ToUInt16(msg, HeadersLength(msg));
            byte[] id = BitConverter.GetBytes(tranId);
            var descriptor = new byte[9];
            descriptor[0] = 8;
            try
            {
                switch (request)
                {
                    case 5:
                        if (tran != null) throw new InvalidOperationException("a transaction is already open");
                        tran = db.BeginTransaction();
                        tranId++;
                        Buffer.BlockCopy(BitConverter.GetBytes(tranId), 0, descriptor, 1, 8);
                        Console.WriteLine("begin transaction " + tranId);
                        EnvChange(reply, 8, descriptor, new byte[] { 0 });
                        break;
                    case 7:
                    case 8:
                        if (tran == null) throw new InvalidOperationException("no transaction is open");
                        if (request == 7) tran.Commit(); else tran.Rollback();
                        tran = null;
                        Buffer.BlockCopy(id, 0, descriptor, 1, 8);
                        Console.WriteLine((request == 7 ? "commit" : "rollback") + " transaction " + tranId);
                        EnvChange(reply, (byte)(request == 7 ? 9 : 10), new byte[] { 0 }, descriptor);
                        break;
                    default:
                        throw new NotSupportedException("transaction request " + request);
                }
                Done(reply, 0, 0);
            }
            catch (Exception ex)
            {
                Error(reply, 3902, ex.Message);
                Done(reply, 0x02, 0);
            }
        }

        static void Batch(SqliteConnection db, SqliteTransaction tran, string sql, MemoryStream reply)
        {
            string translated = Translate(sql);
            Console.WriteLine(translated == sql ? sql : sql + "\n  as: " + translated);
            try
            {
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = translated;
                    cmd.Transaction = tran;
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        var result = new MemoryStream();
                        long count = 0;
                        bool select = reader.FieldCount > 0;
                        if (select)
                        {
                            ColumnMetadata(result, reader);
                            while (reader.Read())
                            {
                                Row(result, reader);
                                count++;
                            }
                        }
                        else
                        {
                            count = reader.RecordsAffected;
                        }
                        // Later result sets are read through and dropped, so a batch with several
                        // SELECTs returns only the first one's rows. SQL Server sends every result
                        // set.
                        while (reader.NextResult()) { }
                        reply.Write(result.ToArray(), 0, (int)result.Length);
                        // Like SQL Server, only SELECT, INSERT, UPDATE and DELETE report a row
                        // count (DONE_COUNT); DDL reports none, which the client gives as -1.
                        bool counted = select || Regex.IsMatch(translated, @"^\s*(insert|update|delete)\b", RegexOptions.IgnoreCase);
                        Done(reply, (ushort)(counted ? 0x10 : 0), count < 0 ? 0 : count, select);
                    }
                }
            }
            catch (SqliteException ex)
            {
                Console.WriteLine("  error: " + ex.Message);
                Error(reply, 102, ex.Message);
                Done(reply, 0x02, 0);
            }
        }

        /// <summary>
        /// Turns the three T-SQL forms that SQLite lacks into SQLite's own.
        /// </summary>
        public static string Translate(string sql)
        {
            // DELETE without FROM: "delete OrdersQueue where ..." -> "delete from OrdersQueue where ...".
            sql = Regex.Replace(sql, @"^(\s*delete)\s+(?!from\b)(\w+)", "$1 from $2", RegexOptions.IgnoreCase);
            // RIGHT(s, n) -> substr(s, -n).
            sql = Regex.Replace(sql, @"\bRIGHT\s*\(([^(),]+),\s*(\d+)\s*\)", "substr($1, -$2)", RegexOptions.IgnoreCase);
            // UPDATE t SET ... FROM t a, ... WHERE c -> UPDATE t SET ... WHERE rowid IN (SELECT a.rowid FROM t a, ... WHERE c).
            Match m = Regex.Match(sql, @"^\s*update\s+(\w+)\s+set\s+(.*?)\s+from\s+(.*?)\s+where\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success)
            {
                string table = m.Groups[1].Value;
                Match alias = Regex.Match(m.Groups[3].Value, @"(?:^|,)\s*" + table + @"\s+(?:as\s+)?(\w+)", RegexOptions.IgnoreCase);
                if (alias.Success)
                {
                    string set = Regex.Replace(m.Groups[2].Value, @"\b" + table + @"\.", "", RegexOptions.IgnoreCase);
                    sql = "update " + table + " set " + set + " where rowid in (select " + alias.Groups[1].Value + ".rowid from " + m.Groups[3].Value + " where " + m.Groups[4].Value + ")";
                }
            }
            return sql;
        }

        static void ColumnMetadata(MemoryStream reply, SqliteDataReader reader)
        {
            reply.WriteByte(0x81);
            reply.Write(BitConverter.GetBytes((ushort)reader.FieldCount), 0, 2);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                reply.Write(new byte[] { 0, 0, 0, 0, 0x09, 0x00 }, 0, 6); // user type, flags: nullable, updateable
                // Every column is declared NVARCHAR(4000) whatever its SQLite type, so the client
                // reads integers, reals and blobs as strings. SQL Server sends each column's real
                // type.
                reply.WriteByte(0xE7); // NVARCHAR(4000)
                reply.Write(BitConverter.GetBytes((ushort)8000), 0, 2);
                reply.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, 0, 5);
                byte[] name = BVarChar(reader.GetName(i));
                reply.Write(name, 0, name.Length);
            }
        }

        static void Row(MemoryStream reply, SqliteDataReader reader)
        {
            reply.WriteByte(0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.IsDBNull(i))
                {
                    reply.Write(new byte[] { 0xFF, 0xFF }, 0, 2);
                    continue;
                }
                object value = reader.GetValue(i);
                // Blobs are sent as Base64 text, and values longer than 4000 characters are cut
                // off. SQL Server sends binary data and full values.
                string text = value is byte[] ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                if (text.Length > 4000) text = text.Substring(0, 4000);
                byte[] data = Encoding.Unicode.GetBytes(text);
                reply.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
                reply.Write(data, 0, data.Length);
            }
        }

        static void Error(MemoryStream reply, int number, string message)
        {
            var e = new MemoryStream();
            e.Write(BitConverter.GetBytes(number), 0, 4);
            e.WriteByte(1); // state
            e.WriteByte(16); // class
            byte[] text = Encoding.Unicode.GetBytes(message);
            e.Write(BitConverter.GetBytes((ushort)message.Length), 0, 2);
            e.Write(text, 0, text.Length);
            byte[] server = BVarChar("ptl");
            e.Write(server, 0, server.Length);
            e.WriteByte(0); // procedure name
            e.Write(BitConverter.GetBytes(1), 0, 4); // line
            Token(reply, 0xAA, e.ToArray());
        }

        static void EnvChange(MemoryStream reply, byte type, byte[] newValue, byte[] oldValue)
        {
            var e = new MemoryStream();
            e.WriteByte(type);
            e.Write(newValue, 0, newValue.Length);
            e.Write(oldValue, 0, oldValue.Length);
            Token(reply, 0xE3, e.ToArray());
        }

        static void Token(MemoryStream reply, byte token, byte[] data)
        {
            reply.WriteByte(token);
            reply.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
            reply.Write(data, 0, data.Length);
        }

        static void Done(MemoryStream reply, ushort status, long count, bool select = false)
        {
            // The client counts rows only for a command other than SELECT (0xC1).
            reply.WriteByte(0xFD);
            reply.Write(BitConverter.GetBytes(status), 0, 2);
            reply.Write(new byte[] { (byte)(select ? 0xC1 : 0xC3), 0x00 }, 0, 2);
            reply.Write(BitConverter.GetBytes(count), 0, 8);
        }

        static byte[] BVarChar(string text)
        {
            byte[] data = Encoding.Unicode.GetBytes(text);
            var result = new byte[data.Length + 1];
            result[0] = (byte)text.Length;
            Buffer.BlockCopy(data, 0, result, 1, data.Length);
            return result;
        }
    }
}
