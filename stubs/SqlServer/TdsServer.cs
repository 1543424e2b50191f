// SQL Server stand-in: a small TDS 7.4 server on 127.0.0.1 for the parts of Microsoft SQL Server
// that CodePlus uses through System.Data.SqlClient. No SQL Server can be had here.
// Usage: mono SqlServer.exe <port> <user> <password> <seed.sql>
// PRELOGIN (no encryption), LOGIN7 with a SQL login, SQL batches and the RPC calls sp_databases
// and sp_helptext. The catalog it holds (Catalog.cs) is filled at start from the seed file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
	public class TdsServer
	{
		private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private static string user;
		private static string password;
		private static Catalog catalog = new Catalog();

		public static void Main(string[] args)
		{
			user = args[1];
			password = args[2];
			Session seed = new Session("master");
			foreach (string batch in Catalog.SplitBatches(File.ReadAllText(args[3], Encoding.UTF8)))
			{
				catalog.Execute(seed, batch);
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0]);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread thread = new Thread(new TdsServer(client).Run);
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private NetworkStream stream;
		private Session session;
		private string loginDatabase;
		private byte packetId;

		private TdsServer(TcpClient client)
		{
			this.stream = client.GetStream();
		}

		private void Run()
		{
			try
			{
				byte type;
				bool reset;
				byte[] message;
				while ((message = this.ReadMessage(out type, out reset)) != null)
				{
					if (reset && this.session != null)
					{
						// A reset request only restores the login database; SQL Server's session
						// reset also clears temporary objects, SET options and other session
						// state.
						this.session.Database = this.loginDatabase;
					}
					switch (type)
					{
						case 0x12:
							this.PreLogin();
							break;
						case 0x10:
							if (!this.Login(message))
							{
								return;
							}
							break;
						case 0x01:
							this.Batch(message);
							break;
						case 0x03:
							this.Rpc(message);
							break;
						case 0x06:
							this.Send(Token.Done(0x0020, 0, 0));
							break;
						default:
							return;
					}
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
			}
			finally
			{
				this.stream.Close();
			}
		}

		private byte[] ReadMessage(out byte type, out bool reset)
		{
			MemoryStream data = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			reset = false;
			while (true)
			{
				if (!this.ReadFully(header, 8))
				{
					return null;
				}
				type = header[0];
				reset |= (header[1] & 0x08) != 0;
				int length = (header[2] << 8) | header[3];
				byte[] body = new byte[length - 8];
				if (!this.ReadFully(body, body.Length))
				{
					return null;
				}
				data.Write(body, 0, body.Length);
				if ((header[1] & 0x01) != 0)
				{
					return data.ToArray();
				}
			}
		}

		private bool ReadFully(byte[] buffer, int count)
		{
			int offset = 0;
			while (offset < count)
			{
				int read = this.stream.Read(buffer, offset, count - offset);
				if (read <= 0)
				{
					return false;
				}
				offset += read;
			}
			return true;
		}

		private void Send(Token token)
		{
			byte[] data = token.ToArray();
			int offset = 0;
			do
			{
				int size = Math.Min(4096 - 8, data.Length - offset);
				byte[] packet = new byte[size + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(offset + size == data.Length ? 0x01 : 0x00);
				packet[2] = (byte)((size + 8) >> 8);
				packet[3] = (byte)(size + 8);
				packet[5] = 0x33;
				packet[6] = ++this.packetId;
				Array.Copy(data, offset, packet, 8, size);
				this.stream.Write(packet, 0, packet.Length);
				offset += size;
			}
			while (offset < data.Length);
		}

		private void PreLogin()
		{
			// VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS, terminator
			byte[] table = new byte[5 * 5 + 1];
			// ENCRYPTION always answers NOT_SUP, so no TLS is negotiated, while a SQL Server can
			// offer or require encryption at this step.
			int[] offsets = { 0, 6, 7, 8, 8 };
			int[] lengths = { 6, 1, 1, 0, 1 };
			byte[] values = { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02, 0x00, 0x00 };
			for (int i = 0; i < 5; i++)
			{
				int start = table.Length + offsets[i];
				table[i * 5] = (byte)i;
				table[i * 5 + 1] = (byte)(start >> 8);
				table[i * 5 + 2] = (byte)start;
				table[i * 5 + 3] = 0;
				table[i * 5 + 4] = (byte)lengths[i];
			}
			table[table.Length - 1] = 0xFF;
			Token token = new Token();
			token.Bytes(table);
			token.Bytes(values);
			this.Send(token);
		}

		private static string LoginString(byte[] message, int position, bool obfuscated)
		{
			int offset = BitConverter.ToUInt16(message, position);
			int length = BitConverter.ToUInt16(message, position + 2) * 2;
			byte[] text = new byte[length];
			Array.Copy(message, offset, text, 0, length);
			if (obfuscated)
			{
				for (int i = 0; i < text.Length; i++)
				{
					int b = text[i] ^ 0xA5;
					text[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
				}
			}
			return Encoding.Unicode.GetString(text);
		}

		private bool Login(byte[] message)
		{
			// Only a SQL login by name and password is checked; a client using integrated
			// authentication, which SQL Server also accepts, fails here.
			string loginUser = LoginString(message, 40, false);
			string loginPassword = LoginString(message, 44, true);
			string database = LoginString(message, 68, false);
			if (database == string.Empty)
			{
				database = "master";
			}
			Token token = new Token();
			if (loginUser != user || loginPassword != password)
			{
				token.Error(18456, 14, "Login failed for user '" + loginUser + "'.");
				token.Append(Token.Done(0x0002, 0, 0));
				this.Send(token);
				return false;
			}
			if (!catalog.HasDatabase(database))
			{
				token.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
				token.Append(Token.Done(0x0002, 0, 0));
				this.Send(token);
				return false;
			}
			this.session = new Session(database);
			this.loginDatabase = database;
			token.EnvChange(1, database, "master");
			token.Byte(0xE3);
			token.UShort(8);
			token.Byte(7);
			token.Byte(5);
			token.Bytes(Collation);
			token.Byte(0);
			// A packet size of 4096 is reported whatever the client asked for, and Send always
			// splits at that size; SQL Server can grant the size the client requests.
			token.EnvChange(4, "4096", "4096");
			Token ack = new Token();
			ack.Byte(1);
			ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			ack.BVarChar("Microsoft SQL Server");
			ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
			token.Byte(0xAD);
			token.UShort(ack.Length);
			token.Append(ack);
			token.Append(Token.Done(0, 0, 0));
			this.Send(token);
			return true;
		}

		private static int SkipAllHeaders(byte[] message)
		{
			return BitConverter.ToInt32(message, 0);
		}

		private void Batch(byte[] message)
		{
			int start = SkipAllHeaders(message);
			string text = Encoding.Unicode.GetString(message, start, message.Length - start);
			Token token = new Token();
			try
			{
				Result result = catalog.Execute(this.session, text);
				if (result == null)
				{
					token.Append(Token.Done(0x0000, 0, 0));
				}
				else
				{
					WriteResult(token, result);
					token.Append(Token.Done(0x0010, 0xC1, result.Rows.Count));
				}
			}
			catch (SqlError e)
			{
				token.Error(e.Number, 16, e.Message);
				token.Append(Token.Done(0x0002, 0, 0));
			}
			this.Send(token);
		}

		private void Rpc(byte[] message)
		{
			int position = SkipAllHeaders(message);
			int nameLength = BitConverter.ToUInt16(message, position);
			position += 2;
			string name = Encoding.Unicode.GetString(message, position, nameLength * 2);
			position += nameLength * 2 + 2;
			List<string> parameters = new List<string>();
			while (position < message.Length)
			{
				position += 1 + message[position] * 2 + 1;
				byte type = message[position];
				// Parameter parsing stops at the first parameter that is not varchar or nvarchar,
				// whereas SQL Server accepts RPC parameters of every type.
				if (type != 0xA7 && type != 0xE7)
				{
					break;
				}
				position += 1 + 2 + 5;
				int length = BitConverter.ToUInt16(message, position);
				position += 2;
				if (length == 0xFFFF)
				{
					parameters.Add(null);
					continue;
				}
				parameters.Add(type == 0xE7 ? Encoding.Unicode.GetString(message, position, length) : Encoding.GetEncoding(1252).GetString(message, position, length));
				position += length;
			}
			Token token = new Token();
			try
			{
				Result result = catalog.Call(this.session, name, parameters);
				WriteResult(token, result);
				token.Append(Token.Done(0x0010, 0xC1, result.Rows.Count, 0xFF));
				token.Byte(0x79);
				token.Int(0);
				token.Append(Token.Done(0x0000, 0xE0, 0, 0xFE));
			}
			catch (SqlError e)
			{
				token.Error(e.Number, 16, e.Message);
				token.Byte(0x79);
				token.Int(1);
				token.Append(Token.Done(0x0002, 0xE0, 0, 0xFE));
			}
			this.Send(token);
		}

		/// <summary>
		/// A TDS token stream being written.
		/// </summary>
		private class Token
		{
			private MemoryStream data = new MemoryStream();

			public int Length
			{
				get { return (int)this.data.Length; }
			}

			public byte[] ToArray()
			{
				return this.data.ToArray();
			}

			public void Byte(int value)
			{
				this.data.WriteByte((byte)value);
			}

			public void Bytes(byte[] value)
			{
				this.data.Write(value, 0, value.Length);
			}

			public void UShort(int value)
			{
				this.Bytes(BitConverter.GetBytes((ushort)value));
			}

			public void Int(int value)
			{
				this.Bytes(BitConverter.GetBytes(value));
			}

			public void Append(Token token)
			{
				this.Bytes(token.ToArray());
			}

			public void BVarChar(string value)
			{
				this.Byte(value.Length);
				this.Bytes(Encoding.Unicode.GetBytes(value));
			}

			public void EnvChange(int type, string newValue, string oldValue)
			{
				this.Byte(0xE3);
				this.UShort(3 + (newValue.Length + oldValue.Length) * 2);
				this.Byte(type);
				this.BVarChar(newValue);
				this.BVarChar(oldValue);
			}

			public void Error(int number, int level, string message)
			{
				Token body = new Token();
				body.Int(number);
				body.Byte(1);
				body.Byte(level);
				body.UShort(message.Length);
				body.Bytes(Encoding.Unicode.GetBytes(message));
				// The server name is always CODEPLUS and the line number always 1, while SQL
				// Server reports its own name and the line that failed.
				body.BVarChar("CODEPLUS");
				body.BVarChar(string.Empty);
				body.Int(1);
				this.Byte(0xAA);
				this.UShort(body.Length);
				this.Append(body);
			}

			public static Token Done(int status, int command, long count)
			{
				return Done(status, command, count, 0xFD);
			}

			public static Token Done(int status, int command, long count, int tokenType)
			{
				Token token = new Token();
				token.Byte(tokenType);
				token.UShort(status);
				token.UShort(command);
				token.Bytes(BitConverter.GetBytes(count));
				return token;
			}

			public void Column(string name, bool isInt)
			{
				this.Int(0);
				this.UShort(0x0001);
				if (isInt)
				{
					this.Byte(0x26);
					this.Byte(4);
				}
				else
				{
					this.Byte(0xE7);
					this.UShort(8000);
					this.Bytes(Collation);
				}
				this.BVarChar(name);
			}

			public void Value(object value)
			{
				if (value is int)
				{
					this.Byte(4);
					this.Int((int)value);
				}
				else if (value == null)
				{
					this.UShort(0xFFFF);
				}
				else
				{
					byte[] text = Encoding.Unicode.GetBytes((string)value);
					this.UShort(text.Length);
					this.Bytes(text);
				}
			}
		}

		/// <summary>
		/// Writes a result set: COLMETADATA and ROW tokens; int values as INTN, the others as nvarchar.
		/// </summary>
		private static void WriteResult(Token token, Result result)
		{
			token.Byte(0x81);
			token.UShort(result.Columns.Length);
			foreach (string column in result.Columns)
			{
				token.Column(column, result.IsInt(column));
			}
			foreach (object[] row in result.Rows)
			{
				token.Byte(0xD1);
				for (int i = 0; i < row.Length; i++)
				{
					if (row[i] == null && result.IsInt(result.Columns[i]))
					{
						token.Byte(0);
					}
					else
					{
						token.Value(row[i]);
					}
				}
			}
		}
	}
}
