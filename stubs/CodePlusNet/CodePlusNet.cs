// CodePlus.Net stand-in: a small SOAP 1.1 (RPC/encoded) server over HTTP on 127.0.0.1,
// serving /services/codeplus.asmx for the members CodePlus calls. The real service cannot
// be had. Arguments are read by position; data lives in files in the data folder.
// Usage: mono CodePlusNet.exe <port> <lastVersion> <dataFolder> <catalogFile>
//   <dataFolder>/users.txt   one user a line: name TAB md5(password) TAB the other fields
//   <dataFolder>/shared.xml  one <Share> element a line for every shared code
//   <catalogFile>            the catalog served by GetCodeCatalog
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace CodePlusNet
{
	public class Program
	{
		private const string ServiceNamespace = "http://www.codeshare.example/services/";
		private static string lastVersion;
		private static string dataFolder;
		private static string catalogFile;

		public static void Main(string[] args)
		{
			lastVersion = args[1];
			dataFolder = args[2];
			catalogFile = args[3];
			Directory.CreateDirectory(dataFolder);
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("CodePlus.Net stand-in on 127.0.0.1:" + args[0]);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread thread = new Thread(delegate() { Serve(client); });
				thread.IsBackground = true;
				thread.Start();
			}
		}

		/// <summary>
		/// One HTTP/1.1 request a connection, whatever its Host header: .NET sends no loopback
		/// address through a proxy, so through one this stand-in is reached by a name of this machine.
		/// </summary>
		private static void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			try
			{
				string head = string.Empty;
				while (!head.EndsWith("\r\n\r\n"))
				{
					int b = stream.ReadByte();
					if (b < 0)
					{
						return;
					}
					head += (char)b;
				}
				Match length = Regex.Match(head, @"^Content-Length:\s*(\d+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
				if (Regex.IsMatch(head, @"^Expect:\s*100-continue", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				{
					Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
				}
				byte[] body = new byte[length.Success ? int.Parse(length.Groups[1].Value) : 0];
				for (int read = 0; read < body.Length; )
				{
					int count = stream.Read(body, read, body.Length - read);
					if (count <= 0)
					{
						return;
					}
					read += count;
				}
				string status = "200 OK";
				string text;
				if (!Regex.IsMatch(head, @"^POST \S*/services/codeplus\.asmx ", RegexOptions.IgnoreCase))
				{
					status = "404 Not Found";
					text = "not found";
				}
				else
				{
					text = Handle(body, ref status);
				}
				byte[] reply = Encoding.UTF8.GetBytes(text);
				Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(reply, 0, reply.Length);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
			}
			finally
			{
				client.Close();
			}
		}

		private static void Write(NetworkStream stream, string text)
		{
			byte[] data = Encoding.ASCII.GetBytes(text);
			stream.Write(data, 0, data.Length);
		}

		private static string Handle(byte[] body, ref string status)
		{
			string method = null;
			try
			{
				XmlDocument request = new XmlDocument();
				request.XmlResolver = null;
				request.Load(new MemoryStream(body));
				XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
				ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
				XmlElement call = null;
				foreach (XmlNode node in request.SelectSingleNode("/soap:Envelope/soap:Body", ns).ChildNodes)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						call = (XmlElement)node;
						break;
					}
				}
				List<string> arguments = new List<string>();
				foreach (XmlNode node in call.ChildNodes)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						arguments.Add(node.InnerText);
					}
				}
				method = call.LocalName;
				string type;
				string result;
				lock (typeof(Program))
				{
					result = Invoke(method, arguments.ToArray(), out type);
				}
				return Envelope("<tns:" + method + "Response><" + method + "Result xsi:type=\"xsd:" + type + "\">" + Escape(result) + "</" + method + "Result></tns:" + method + "Response>");
			}
			catch (Exception e)
			{
				status = "500 Internal Server Error";
				return Fault(method == null ? "soap:Client" : "soap:Server", e.Message);
			}
		}

		private static string Invoke(string method, string[] a, out string type)
		{
			type = "boolean";
			switch (method)
			{
				case "GetLastVersion":
					type = "string";
					return lastVersion;
				case "CheckUserExist":
					return Bool(FindUser(a[0]) != null);
				case "CreateNewUser":
					if (a[0] == string.Empty || FindUser(a[0]) != null)
					{
						return Bool(false);
					}
					File.AppendAllText(UsersFile, string.Join("\t", Clean(a)) + "\n", Encoding.UTF8);
					return Bool(true);
				case "CheckIn":
					string[] user = FindUser(a[0]);
					return Bool(user != null && string.Equals(user[1], a[1], StringComparison.OrdinalIgnoreCase));
				case "GetCodeCatalog":
					string expected = a[0] == "Public" ? Md5(Md5("CodePlus") + a[2]) : Md5(StoredHash(a[0]) + a[2]);
					CheckSignature(expected, a[1]);
					type = "string";
					return File.ReadAllText(catalogFile, Encoding.UTF8);
				case "ShareCode":
					CheckSignature(Md5(StoredHash(a[11]) + a[13]), a[12]);
					StringBuilder share = new StringBuilder();
					XmlWriterSettings settings = new XmlWriterSettings();
					settings.OmitXmlDeclaration = true;
					settings.NewLineHandling = NewLineHandling.Entitize;
					XmlWriter writer = XmlWriter.Create(share, settings);
					string[] names = { "CatalogCode", "CodeId", "Title", "Lang", "Condition", "OS", "KeyWords", "Info", "Code", "Appraisal", "Type", "UserName" };
					writer.WriteStartElement("Share");
					for (int i = 0; i < names.Length; i++)
					{
						writer.WriteAttributeString(names[i], a[i]);
					}
					writer.WriteEndElement();
					writer.Close();
					File.AppendAllText(Path.Combine(dataFolder, "shared.xml"), share + "\n", Encoding.UTF8);
					return Bool(true);
			}
			throw new ArgumentException("Unknown method " + method);
		}

		private static string UsersFile
		{
			get { return Path.Combine(dataFolder, "users.txt"); }
		}

		private static string[] FindUser(string name)
		{
			if (!File.Exists(UsersFile))
			{
				return null;
			}
			foreach (string line in File.ReadAllLines(UsersFile, Encoding.UTF8))
			{
				string[] fields = line.Split('\t');
				if (fields[0] == name)
				{
					return fields;
				}
			}
			return null;
		}

		private static string StoredHash(string name)
		{
			string[] user = FindUser(name);
			if (user == null)
			{
				throw new UnauthorizedAccessException("Unknown user " + name);
			}
			return user[1].ToUpperInvariant();
		}

		private static void CheckSignature(string expected, string given)
		{
			if (!string.Equals(expected, given, StringComparison.OrdinalIgnoreCase))
			{
				throw new UnauthorizedAccessException("Check failed");
			}
		}

		private static string[] Clean(string[] values)
		{
			string[] ret = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				ret[i] = values[i].Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
			}
			return ret;
		}

		private static string Md5(string text)
		{
			byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
			return BitConverter.ToString(hash).Replace("-", string.Empty);
		}

		private static string Bool(bool value)
		{
			return value ? "true" : "false";
		}

		private static string Escape(string text)
		{
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		private static string Fault(string code, string message)
		{
			return Envelope("<soap:Fault><faultcode>" + code + "</faultcode><faultstring>" + Escape(message) + "</faultstring></soap:Fault>");
		}

		private static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:tns=\"" + ServiceNamespace + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
				+ "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" + body + "</soap:Body></soap:Envelope>";
		}
	}
}
