// Stand-in for the WMI part of System.Management (Windows host), for Mono on Linux.
// Only what CodePlus calls: ManagementClass("Win32_Processor").GetInstances() and
// ManagementObject["ProcessorId"]. One object per processor of this machine; its
// ProcessorId is derived from that processor's entry in /proc/cpuinfo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ManagementClass
	{
		private string className;

		public ManagementClass(string path)
		{
			this.className = path;
		}

		public ManagementObjectCollection GetInstances()
		{
			if (this.className != "Win32_Processor")
			{
				throw new ManagementException("Not found: " + this.className);
			}
			List<ManagementObject> list = new List<ManagementObject>();
			foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				string identity = string.Empty;
				foreach (string line in block.Split('\n'))
				{
					string name = line.Split(':')[0].Trim().ToLowerInvariant();
					if (name != "processor" && name != "cpu mhz" && name != "bogomips")
					{
						identity += line.Trim() + "\n";
					}
				}
				byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(identity));
				ManagementObject item = new ManagementObject();
				item.Properties["ProcessorId"] = BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty);
				list.Add(item);
			}
			return new ManagementObjectCollection(list);
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private List<ManagementObject> items;

		internal ManagementObjectCollection(List<ManagementObject> items)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}
	}

	public class ManagementObject
	{
		internal Dictionary<string, object> Properties = new Dictionary<string, object>();

		public object this[string propertyName]
		{
			// A name other than ProcessorId throws KeyNotFoundException here, whereas
			// System.Management throws a ManagementException for a property the object lacks.
			get { return this.Properties[propertyName]; }
		}
	}

	public class ManagementException : Exception
	{
		public ManagementException(string message) : base(message)
		{
		}
	}
}
