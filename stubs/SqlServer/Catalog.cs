// SQL Server stand-in: the catalog it holds in memory (databases, tables, views, procedures)
// and the executor for the T-SQL it understands: CREATE DATABASE, USE, CREATE TABLE, CREATE VIEW,
// CREATE PROCEDURE, EXEC sp_addextendedproperty 'MS_Description', the sysobjects / syscolumns /
// sysproperties queries of CodePlus's SchemaReader, and the procedures sp_databases and sp_helptext.
// Anything else fails with an error, as SQL Server does.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServer
{
	public class SqlError : Exception
	{
		public int Number;

		public SqlError(int number, string message) : base(message)
		{
			this.Number = number;
		}
	}

	public class Session
	{
		public string Database;

		public Session(string database)
		{
			this.Database = database;
		}
	}

	public class Result
	{
		public string[] Columns;
		public string[] IntColumns = new string[0];
		public List<object[]> Rows = new List<object[]>();

		public Result(params string[] columns)
		{
			this.Columns = columns;
		}

		public bool IsInt(string column)
		{
			return Array.IndexOf(this.IntColumns, column) >= 0;
		}
	}

	public class Column
	{
		public string Name;
		public string Type;
		public int Length;
		public bool Nullable = true;
		public int Prec;
		public int Scale;
		public string Default;
		public string Description;
		public Column Base;

		public string GetDescription()
		{
			return this.Base != null ? this.Base.GetDescription() : this.Description;
		}
	}

	public class DbObject
	{
		public int Id;
		public string Name;
		public string XType;
		public string Text;
		public List<Column> Columns = new List<Column>();

		public Column FindColumn(string name)
		{
			foreach (Column column in this.Columns)
			{
				if (string.Equals(column.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return column;
				}
			}
			return null;
		}
	}

	public class Catalog
	{
		private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		private const string Name = @"(?:\[?dbo\]?\.)?\[?([\w]+)\]?";
		private Dictionary<string, Dictionary<string, DbObject>> databases = new Dictionary<string, Dictionary<string, DbObject>>(StringComparer.OrdinalIgnoreCase);
		private int nextId = 1000;

		// name -> length in bytes (0: sized by its declaration), precision, scale
		private static readonly Dictionary<string, int[]> Types = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "int", new int[] { 4, 10, 0 } }, { "bigint", new int[] { 8, 19, 0 } }, { "smallint", new int[] { 2, 5, 0 } },
			{ "tinyint", new int[] { 1, 3, 0 } }, { "bit", new int[] { 1, 1, 0 } }, { "money", new int[] { 8, 19, 4 } },
			{ "smallmoney", new int[] { 4, 10, 4 } }, { "float", new int[] { 8, 53, 0 } }, { "real", new int[] { 4, 24, 0 } },
			{ "datetime", new int[] { 8, 23, 3 } }, { "smalldatetime", new int[] { 4, 16, 0 } }, { "text", new int[] { 16, 0, 0 } },
			{ "ntext", new int[] { 16, 0, 0 } }, { "image", new int[] { 16, 0, 0 } }, { "uniqueidentifier", new int[] { 16, 0, 0 } },
			{ "timestamp", new int[] { 8, 0, 0 } }, { "char", new int[] { 0, 0, 0 } }, { "varchar", new int[] { 0, 0, 0 } },
			{ "binary", new int[] { 0, 0, 0 } }, { "varbinary", new int[] { 0, 0, 0 } }, { "nchar", new int[] { 0, 0, 0 } },
			{ "nvarchar", new int[] { 0, 0, 0 } }, { "decimal", new int[] { 0, 18, 0 } }, { "numeric", new int[] { 0, 18, 0 } },
		};

		public Catalog()
		{
			// The master database starts empty here, and CREATE DATABASE below also makes an empty
			// catalog; in SQL Server, master holds system objects and a new database starts as a
			// copy of model.
			this.databases["master"] = new Dictionary<string, DbObject>(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Splits a script into batches at its GO lines, as sqlcmd does.
		/// </summary>
		public static List<string> SplitBatches(string script)
		{
			List<string> batches = new List<string>();
			foreach (string batch in Regex.Split(script, @"^\s*go\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline))
			{
				if (batch.Trim() != string.Empty)
				{
					batches.Add(batch);
				}
			}
			return batches;
		}

		public bool HasDatabase(string name)
		{
			lock (this)
			{
				return this.databases.ContainsKey(name);
			}
		}

		private Dictionary<string, DbObject> Objects(Session session)
		{
			return this.databases[session.Database];
		}

		private DbObject Find(Session session, string name)
		{
			DbObject found;
			this.Objects(session).TryGetValue(name, out found);
			return found;
		}

		private static string StripComments(string text)
		{
			return Regex.Replace(text, @"--[^\n]*|/\*.*?\*/", " ", RegexOptions.Singleline).Trim();
		}

		private static string Literal(string text)
		{
			return text.Replace("''", "'");
		}

		public Result Execute(Session session, string batch)
		{
			lock (this)
			{
				if (Regex.IsMatch(batch, @"^\s*go\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				{
					throw new SqlError(102, "Incorrect syntax near 'go'.");
				}
				string sql = StripComments(batch).TrimEnd(';', ' ', '\r', '\n', '\t');
				Match m;
				if ((m = Regex.Match(sql, @"^CREATE\s+DATABASE\s+\[?(\w+)\]?$", Options)).Success)
				{
					if (this.databases.ContainsKey(m.Groups[1].Value))
					{
						throw new SqlError(1801, "Database '" + m.Groups[1].Value + "' already exists. Choose a different database name.");
					}
					this.databases[m.Groups[1].Value] = new Dictionary<string, DbObject>(StringComparer.OrdinalIgnoreCase);
					return null;
				}
				if ((m = Regex.Match(sql, @"^USE\s+\[?(\w+)\]?$", Options)).Success)
				{
					if (!this.databases.ContainsKey(m.Groups[1].Value))
					{
						throw new SqlError(911, "Database '" + m.Groups[1].Value + "' does not exist. Make sure that the name is entered correctly.");
					}
					session.Database = m.Groups[1].Value;
					return null;
				}
				if ((m = Regex.Match(sql, @"^CREATE\s+TABLE\s+" + Name + @"\s*\((.*)\)$", Options)).Success)
				{
					this.CreateTable(session, m.Groups[1].Value, m.Groups[2].Value);
					return null;
				}
				if ((m = Regex.Match(sql, @"^CREATE\s+VIEW\s+" + Name + @"\s+(?:WITH\s+\w+\s+)?AS\s+SELECT\s+(.*?)\s+FROM\s", Options)).Success)
				{
					this.CreateView(session, m.Groups[1].Value, m.Groups[2].Value, batch);
					return null;
				}
				if ((m = Regex.Match(sql, @"^CREATE\s+PROC(?:EDURE)?\s+" + Name + @"\s*(.*?)\s*\bAS\b", Options)).Success)
				{
					this.CreateProcedure(session, m.Groups[1].Value, m.Groups[2].Value, batch);
					return null;
				}
				if ((m = Regex.Match(sql, @"^EXEC(?:UTE)?\s+(?:dbo\.)?sp_addextendedproperty\s+(.*)$", Options)).Success)
				{
					this.AddProperty(session, m.Groups[1].Value);
					return null;
				}
				return this.Query(session, sql);
			}
		}

		private DbObject Add(Session session, string name, string xtype, string text)
		{
			if (this.Find(session, name) != null)
			{
				throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
			}
			DbObject item = new DbObject();
			item.Id = this.nextId++;
			item.Name = name;
			item.XType = xtype;
			item.Text = text;
			return item;
		}

		private void Register(Session session, DbObject item)
		{
			this.Objects(session)[item.Name] = item;
		}

		private static List<string> SplitTopLevel(string text)
		{
			List<string> parts = new List<string>();
			int depth = 0;
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '(')
				{
					depth++;
				}
				else if (text[i] == ')')
				{
					depth--;
				}
				else if (text[i] == ',' && depth == 0)
				{
					parts.Add(text.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			parts.Add(text.Substring(start).Trim());
			return parts;
		}

		/// <summary>
		/// A column or parameter declaration: name, type from the type table, length in bytes, precision and scale.
		/// </summary>
		private static Column ParseColumn(string part, int number, out string rest)
		{
			Match m = Regex.Match(part, @"^\[?(@?\w+)\]?\s+\[?(\w+)\]?(?:\s*\(\s*(\d+|max)\s*(?:,\s*(\d+)\s*)?\))?(.*)$", Options);
			if (!m.Success)
			{
				throw new SqlError(102, "Incorrect syntax near '" + part + "'.");
			}
			int[] type;
			if (!Types.TryGetValue(m.Groups[2].Value, out type))
			{
				throw new SqlError(2715, "Column, parameter, or variable #" + number + ": Cannot find data type " + m.Groups[2].Value + ".");
			}
			Column column = new Column();
			column.Name = m.Groups[1].Value;
			column.Type = m.Groups[2].Value.ToLowerInvariant();
			int size = m.Groups[3].Value == string.Empty ? 1 : (m.Groups[3].Value.ToLowerInvariant() == "max" ? -1 : int.Parse(m.Groups[3].Value));
			column.Length = type[0];
			column.Prec = type[1];
			column.Scale = type[2];
			if (column.Type == "decimal" || column.Type == "numeric")
			{
				column.Prec = m.Groups[3].Value == string.Empty ? 18 : size;
				column.Scale = m.Groups[4].Value == string.Empty ? 0 : int.Parse(m.Groups[4].Value);
				column.Length = column.Prec <= 9 ? 5 : column.Prec <= 19 ? 9 : column.Prec <= 28 ? 13 : 17;
			}
			else if (type[0] == 0)
			{
				column.Length = column.Type.StartsWith("n") && size > 0 ? size * 2 : size;
			}
			rest = m.Groups[5].Value;
			return column;
		}

		private void CreateProcedure(Session session, string name, string parameters, string text)
		{
			DbObject procedure = this.Add(session, name, "P", text);
			Match enclosed = Regex.Match(parameters, @"^\((.*)\)$", Options);
			if (enclosed.Success)
			{
				parameters = enclosed.Groups[1].Value;
			}
			if (parameters.Trim() != string.Empty)
			{
				foreach (string part in SplitTopLevel(parameters))
				{
					string rest;
					procedure.Columns.Add(ParseColumn(part, procedure.Columns.Count + 1, out rest));
				}
			}
			this.Register(session, procedure);
		}

		private void CreateTable(Session session, string name, string definition)
		{
			DbObject table = this.Add(session, name, "U", null);
			foreach (string part in SplitTopLevel(definition))
			{
				// Table-level constraints are skipped here, so no key, unique or check rule is
				// created or enforced, whereas SQL Server creates and checks them.
				if (Regex.IsMatch(part, @"^(CONSTRAINT|PRIMARY|FOREIGN|UNIQUE|CHECK)\b", RegexOptions.IgnoreCase))
				{
					continue;
				}
				string rest;
				Column column = ParseColumn(part, table.Columns.Count + 1, out rest);
				if (table.FindColumn(column.Name) != null)
				{
					throw new SqlError(2705, "Column names in each table must be unique. Column name '" + column.Name + "' in table '" + name + "' is specified more than once.");
				}
				column.Nullable = !Regex.IsMatch(rest, @"\bNOT\s+NULL\b|\bPRIMARY\s+KEY\b|\bIDENTITY\b", RegexOptions.IgnoreCase);
				Match defaultValue = Regex.Match(rest, @"\bDEFAULT\s+(\(.*\)|N?'(?:[^']|'')*'|[\w.\-]+(?:\(\))?)", Options);
				if (defaultValue.Success)
				{
					string text = defaultValue.Groups[1].Value;
					column.Default = text.StartsWith("(") ? text : "(" + text + ")";
				}
				table.Columns.Add(column);
			}
			this.Register(session, table);
		}

		private void CreateView(Session session, string name, string selectList, string text)
		{
			DbObject view = this.Add(session, name, "V", text);
			foreach (string item in SplitTopLevel(selectList))
			{
				// Each select-list item must be a qualified column with an optional AS alias, and
				// anything else fails with error 102; SQL Server also accepts expressions,
				// unqualified columns, * and aliases written without AS.
				Match m = Regex.Match(item, @"^(?:\[?(\w+)\]?\.)?\[?(\w+)\]?\.\[?(\w+)\]?(?:\s+AS\s+\[?(\w+)\]?)?$", Options);
				if (!m.Success)
				{
					throw new SqlError(102, "Incorrect syntax near '" + item + "'.");
				}
				DbObject source = this.Find(session, m.Groups[2].Value);
				if (source == null || source.XType == "P")
				{
					throw new SqlError(208, "Invalid object name '" + m.Groups[2].Value + "'.");
				}
				Column baseColumn = source.FindColumn(m.Groups[3].Value);
				if (baseColumn == null)
				{
					throw new SqlError(207, "Invalid column name '" + m.Groups[3].Value + "'.");
				}
				Column column = new Column();
				column.Name = m.Groups[4].Success ? m.Groups[4].Value : baseColumn.Name;
				column.Type = baseColumn.Type;
				column.Length = baseColumn.Length;
				column.Nullable = baseColumn.Nullable;
				column.Prec = baseColumn.Prec;
				column.Scale = baseColumn.Scale;
				column.Base = baseColumn;
				view.Columns.Add(column);
			}
			this.Register(session, view);
		}

		private void AddProperty(Session session, string arguments)
		{
			List<string> values = new List<string>();
			foreach (string argument in SplitTopLevel(arguments))
			{
				Match m = Regex.Match(argument, @"^(?:@\w+\s*=\s*)?N?'((?:[^']|'')*)'$|^(?:@\w+\s*=\s*)?\[?(\w+)\]?$", Options);
				if (!m.Success)
				{
					throw new SqlError(102, "Incorrect syntax near '" + argument + "'.");
				}
				values.Add(m.Groups[1].Success ? Literal(m.Groups[1].Value) : m.Groups[2].Value);
			}
			// Only MS_Description on a column of a table is accepted here, and the level-0 pair is
			// not checked; SQL Server takes any property name and other object levels.
			if (values.Count != 8 || values[0] != "MS_Description" || values[4].ToLowerInvariant() != "table" || values[6].ToLowerInvariant() != "column")
			{
				throw new SqlError(15600, "An invalid parameter or option was specified for procedure 'sp_addextendedproperty'.");
			}
			DbObject table = this.Find(session, values[5]);
			Column column = table == null ? null : table.FindColumn(values[7]);
			if (column == null || table.XType != "U")
			{
				throw new SqlError(15135, "Object is invalid. Extended properties are not permitted on '" + values[5] + "." + values[7] + "', or the object does not exist.");
			}
			if (column.Description != null)
			{
				throw new SqlError(15233, "Property cannot be added. Property 'MS_Description' already exists for '" + values[5] + "." + values[7] + "'.");
			}
			column.Description = values[1];
		}

		private Result Query(Session session, string sql)
		{
			Match m;
			if ((m = Regex.Match(sql, @"^SELECT\s+name\s+FROM\s+sysobjects\s+where\s+xtype\s*=\s*'(\w)'", Options)).Success)
			{
				Result result = new Result("name");
				List<string> names = new List<string>();
				foreach (DbObject item in this.Objects(session).Values)
				{
					if (string.Equals(item.XType, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
					{
						names.Add(item.Name);
					}
				}
				names.Sort(StringComparer.OrdinalIgnoreCase);
				foreach (string name in names)
				{
					result.Rows.Add(new object[] { name });
				}
				return result;
			}
			if ((m = Regex.Match(sql, @"^select\s+xtype\s+from\s+sysobjects\s+where\s+name\s*=\s*'((?:[^']|'')*)'$", Options)).Success)
			{
				Result result = new Result("xtype");
				DbObject item = this.Find(session, Literal(m.Groups[1].Value));
				if (item != null)
				{
					result.Rows.Add(new object[] { item.XType + " " });
				}
				return result;
			}
			if ((m = Regex.Match(sql, @"^SELECT\s+dbo\.sysproperties\.\[value\]\s+FROM\s.*object_id\('((?:[^']|'')*)'\)\s+and\s+dbo\.syscolumns\.name\s*=\s*'((?:[^']|'')*)'$", Options)).Success)
			{
				Result result = new Result("value");
				Column column = this.FindColumn(session, m.Groups[1].Value, Literal(m.Groups[2].Value));
				if (column != null && column.GetDescription() != null)
				{
					result.Rows.Add(new object[] { column.GetDescription() });
				}
				return result;
			}
			if ((m = Regex.Match(sql, @"^SELECT\s.*\sFROM\s+(?:dbo\.)?syscolumns\s.*OBJECT_ID\('((?:[^']|'')*)'\)", Options)).Success)
			{
				bool isViewQuery = sql.IndexOf("sysdepends", StringComparison.OrdinalIgnoreCase) >= 0;
				Result result = new Result("id", "colid", "name", "type", "length", "isnullable", "xprec", "xscale", "text", "value", "isView", "depid");
				result.IntColumns = new string[] { "id", "colid", "length", "isnullable", "xprec", "xscale", "isView", "depid" };
				DbObject item = this.Find(session, StripOwner(Literal(m.Groups[1].Value)));
				if (item != null)
				{
					for (int i = 0; i < item.Columns.Count; i++)
					{
						Column column = item.Columns[i];
						object description = isViewQuery ? column.GetDescription() : column.Description;
						result.Rows.Add(new object[] { item.Id, i + 1, column.Name, column.Type, column.Length, column.Nullable ? 1 : 0, column.Prec, column.Scale, column.Default, description, 0, null });
					}
				}
				return result;
			}
			throw new SqlError(156, "Incorrect syntax or unsupported statement near '" + (sql.Length > 40 ? sql.Substring(0, 40) : sql) + "'.");
		}

		private static string StripOwner(string name)
		{
			return Regex.Replace(name, @"^\[?dbo\]?\.", string.Empty, RegexOptions.IgnoreCase).Trim('[', ']');
		}

		private Column FindColumn(Session session, string table, string column)
		{
			DbObject item = this.Find(session, StripOwner(Literal(table)));
			return item == null ? null : item.FindColumn(column);
		}

		/// <summary>
		/// The stored procedures CodePlus calls: sp_databases and sp_helptext.
		/// </summary>
		public Result Call(Session session, string name, List<string> parameters)
		{
			lock (this)
			{
				if (string.Equals(name, "sp_databases", StringComparison.OrdinalIgnoreCase))
				{
					Result result = new Result("DATABASE_NAME", "DATABASE_SIZE", "REMARKS");
					result.IntColumns = new string[] { "DATABASE_SIZE" };
					List<string> names = new List<string>(this.databases.Keys);
					names.Sort(StringComparer.OrdinalIgnoreCase);
					foreach (string database in names)
					{
						// Every database reports a fixed DATABASE_SIZE of 1024, whereas SQL
						// Server's sp_databases reports each database's actual size in kilobytes.
						result.Rows.Add(new object[] { database, 1024, null });
					}
					return result;
				}
				if (string.Equals(name, "sp_helptext", StringComparison.OrdinalIgnoreCase) && parameters.Count == 1)
				{
					DbObject item = this.Find(session, StripOwner(parameters[0] ?? string.Empty));
					if (item == null)
					{
						throw new SqlError(15009, "The object '" + parameters[0] + "' does not exist in database '" + session.Database + "' or is invalid for this operation.");
					}
					if (item.Text == null)
					{
						throw new SqlError(15197, "There is no text for object '" + parameters[0] + "'.");
					}
					Result result = new Result("Text");
					foreach (Match line in Regex.Matches(item.Text, @"[^\n]*\n|[^\n]+$"))
					{
						result.Rows.Add(new object[] { line.Value });
					}
					return result;
				}
				throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
			}
		}
	}
}
