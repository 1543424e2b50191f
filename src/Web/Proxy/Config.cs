/*
 * Reads and writes the key/value settings file beside the executable, reads the current user's
 * proxy settings from the registry, and provides DES-to-hex encryption and MD5 hashing helpers.
 * WriteDefaultConfig creates the file with a fixed set of appSettings add entries. GetConfigValue
 * and SetConfigValue then find an entry by its key attribute with an XPath query, loading the file
 * again on every call. GetConfigValue turns any failure into an empty string, while SetConfigValue
 * lets exceptions propagate, so a key must already exist before it can be set.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Win32; 


namespace App.Core
{
	public class AppConfig
	{
		public struct ProxyInfo //  This structure maintains internet settings
		{
			public bool IsEnabled;           // Denotes if a manual proxy server has been set or not
			public string Host; // Actual proxy server name
			public int    Port;           // Actual proxy server port number
		}

		public static AppConfig.ProxyInfo ReadSystemProxy()
		{

			//Get IE Proxy information:
			Microsoft.Win32.RegistryKey rkWinInet;
			rkWinInet = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings",true);

			AppConfig.ProxyInfo proxy;

			// Convert.ToString of a missing value gives an empty string, so an absent ProxyEnable
			// reads as disabled; only a stored 1 enables it.
			proxy.IsEnabled=Convert.ToString(rkWinInet.GetValue("ProxyEnable"))=="1";  
		
			string proxyServer;
			proxyServer=Convert.ToString(rkWinInet.GetValue("ProxyServer"));

			// Example: host:8080 splits into Host host and Port 8080; a value with no colon or
			// with more than one colon falls to the else branch, giving an empty host and port 0.
			string[] strItem=proxyServer.Split(':');
			if (strItem.Length==2)
			{
				proxy.Host =strItem[0];
				// If the port text does not parse, TryParse leaves Port at 0.
				int.TryParse (strItem[1],out proxy.Port); 
			}
			else
			{
				proxy.Host =string.Empty;
				proxy.Port = 0;
			}
			rkWinInet.Close();

			return proxy;
		}

		public static void WriteDefaultConfig()
		{
			// Creating the writer on this path replaces any existing settings file, and the chosen
			// encoding is declared in the XML header.
			XmlTextWriter writer=new XmlTextWriter(Application.StartupPath+"\\CodePlus.exe.config",System.Text.Encoding.GetEncoding("GB2312"));
			writer.Formatting=System.Xml.Formatting.Indented;
		
			writer.WriteStartDocument();


			writer.WriteStartElement("configuration");
			
			writer.WriteStartElement("appSettings");


			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","EnableCustomProxy");
			writer.WriteAttributeString("value","false");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","SameAsInternetSettings");
			writer.WriteAttributeString("value","true");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","InternetServicesUri");
			writer.WriteAttributeString("value","www.codeshare.example");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","Proxy");
			writer.WriteAttributeString("value","");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","ProxyPort");
			writer.WriteAttributeString("value","0");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","LinkLocalSQLServer");
			writer.WriteAttributeString("value","true");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","RemoteSQLServerUri");
			writer.WriteAttributeString("value","true");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","RemoteSQLServerUser");
			writer.WriteAttributeString("value","true");
			writer.WriteEndElement();

			writer.WriteStartElement("add");
			writer.WriteAttributeString("key","RemoteSQLServerPWD");
			writer.WriteAttributeString("value","true");
			writer.WriteEndElement();

			
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();
		}

		public static void SetConfigValue(string key,string value)
		{
			// Matches the first add element anywhere in the document whose key attribute equals
			// the given key.
			string xpath="//add[@key='"+key+"']";
			XmlDocument doc=new XmlDocument();
			doc.XmlResolver=null;


			doc.Load(Application.StartupPath+"\\CodePlus.exe.config");

			XmlNode node= doc.SelectSingleNode(xpath);

			// A key with no matching entry leaves node null, and the resulting exception reaches
			// the caller before anything is saved.
			node.Attributes["value"].Value=value;

			doc.Save(Application.StartupPath+"\\CodePlus.exe.config");
		}
		
		public static string GetConfigValue(string key)
		{
			try
			{
			string xpath="//add[@key='"+key+"']";
			XmlDocument doc=new XmlDocument();
			doc.XmlResolver=null;

			doc.Load(Application.StartupPath+"\\CodePlus.exe.config");

			XmlNode node= doc.SelectSingleNode(xpath); 

			// A missing entry or a missing value attribute throws here and is turned into an empty
			// string by the catch.
			return node.Attributes["value"].Value;
			}
			catch
			{
				return string.Empty;
			}
				

		}

		public static string EncryptDes(string text,string key)
		{
			System.Security.Cryptography.DESCryptoServiceProvider desEncrypt=new System.Security.Cryptography.DESCryptoServiceProvider();
			byte [] buffer=System.Text.Encoding.Default.GetBytes(text);
			// DES takes an 8-byte key, so the key string must be exactly 8 ASCII characters; the
			// same bytes also serve as the IV.
			desEncrypt.Key=System.Text.Encoding.ASCII.GetBytes(key);
			desEncrypt.IV=System.Text.Encoding.ASCII.GetBytes(key);
			System.IO.MemoryStream mStream=new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cStream=new System.Security.Cryptography.CryptoStream(mStream, desEncrypt.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
			cStream.Write(buffer,0,buffer.Length);
			// With the provider's default CBC mode and PKCS7 padding, an 8-byte input becomes 16
			// bytes of ciphertext, which is 32 hex characters.
			cStream.FlushFinalBlock();
			System.Text.StringBuilder ret=new System.Text.StringBuilder();
			foreach(byte b in mStream.ToArray())
			{
				// Each byte becomes two uppercase hex digits, which is the form DecryptDes reads
				// back.
				ret.AppendFormat("{0:X2}",b);
			}
			return ret.ToString();

		}

		public static string DecryptDes(string text,string key)
		{
			System.Security.Cryptography.DESCryptoServiceProvider desDecrypt=new System.Security.Cryptography.DESCryptoServiceProvider();
			// Two hex characters make one byte, so a trailing odd character is ignored.
			byte [] buffer=new byte[text.Length/2];
			int i;
			for (i=0; i<text.Length/2; i++)
			{
				buffer[i] = Convert.ToByte(text.Substring(i*2, 2),16);
			}
			desDecrypt.Key=System.Text.Encoding.ASCII.GetBytes(key);
			desDecrypt.IV=System.Text.Encoding.ASCII.GetBytes(key);
			System.IO.MemoryStream mStream=new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cStream=new System.Security.Cryptography.CryptoStream(mStream, desDecrypt.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
			cStream.Write(buffer,0,buffer.Length);
			cStream.FlushFinalBlock();
			// Encoding.Default is also used by EncryptDes, so text round-trips only on machines
			// with the same default code page.
			return (System.Text.Encoding.Default.GetString(mStream.ToArray()));

		}

		public static string HashPassword(string password)
		{
			// Returns the MD5 digest of the password as uppercase hex, with no salt, so the same
			// password always hashes to the same text.
			return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password,"md5") ;
		}
	}
}
