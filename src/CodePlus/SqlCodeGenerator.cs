/*
 * Builds source text as strings from the columns listed in a CheckedListBox whose DataSource is an
 * ArrayList of ColumnInfo: T-SQL stored procedure scripts, C# data-access methods, entity fields
 * and properties, and ASP.NET form markup. In most builders the checked columns act as the key,
 * filling WHERE clauses, method parameters and the By/Of name suffix, while unchecked columns
 * become the inserted, updated or displayed data. Procedure names such as Orders_DeleteByIdAndCode
 * are assembled the same way in the script builders and the method builders, so a generated method
 * calls the procedure from the matching script. The class keeps no state between calls.
 */
namespace App.Core
{
	public class SqlCodeGenerator
	{ 
		//根据数据库中的数据类型名返回对于的c#中使用的类型名
		private string GetCSharpType(string sqlType)
		{
			// Lowercases the input first, so NVARCHAR and nvarchar give the same result. The
			// returned spelling is pasted into generated code and is also compared literally
			// elsewhere: the list, init and form builders test for exactly String and System.Guid
			// to choose how a value is converted, so changing a spelling here changes those
			// branches.
			string result = string.Empty;
			string typeName = sqlType.ToLower();
			switch(typeName)
			{
				case "int":
					result = "Int32";
					break;	
				case "text":
					result = "String";
					break;
				case "bigint":
					result = "Int64";
					break;
				case "binary":
					result = "System.Byte[]";
					break;
				case "bit":
					result = "Boolean";
					break;
				case "char":
					result = "String";
					break;
				case "datetime":
					result = "System.DateTime";
					break;
				case "decimal":
					result = "System.Decimal";
					break;
				case "float":
					result = "System.Double";
					break;
				case "image":
					result = "System.Byte[]";
					break;
				case "money":
					result = "System.Decimal";
					break;
				case "nchar":
					result = "String";
					break;
				case "ntext":
					result = "String";
					break;
				case "numeric":
					result = "System.Decimal";
					break;
				case "nvarchar":
					result = "String";
					break;
				case "real":
					result = "System.Single";
					break;
				case "smalldatetime":
					result = "System.DateTime";
					break;
				case "smallint":
					result = "Int16";
					break;
				case "smallmoney":
					result = "System.Decimal";
					break;
				case "timestamp":
					result = "System.Byte[]";
					break;
				case "tinyint":
					result = "System.Byte";
					break;
				case "uniqueidentifier":
					result = "System.Guid";
					break;
				case "varbinary":
					result = "System.Byte[]";
					break;
				case "varchar":
					result = "String";
					break;
				case "sql_variant":
					result = "Object";
					break;
				// Unlisted names, such as a user-defined type, fall to String, which also sends
				// them down the plain ToString() branch in the reader and form builders.
				default:
					result = "String";
					break;
			}
			return result;
		}
		private string GetSqlTypeSize(string sqlType,int length,int precision,int scale)
		{
			// Produces the size suffix written after a parameter type in procedure headers. Length
			// types give (length), decimal and numeric give (precision,scale), and everything else
			// gives an empty string. For example nvarchar with length 50 yields (50), and decimal
			// with precision 18 and scale 2 yields (18,2). Callers pass ColumnInfo's Length, Xprec
			// and Xscale in that order, and the type name is lowercased first as in GetCSharpType.
			string result = string.Empty;
			string typeName = sqlType.ToLower();
			switch(typeName)
			{
				case "int":
					result = string.Empty;
					break;
				case "text":
					result = string.Empty;
					break;
				case "bigint":
					result = string.Empty;
					break;
				case "binary":
					result = "(" + length + ")";
					break;
				case "bit":
					result = string.Empty;
					break;
				case "char":
					result = "(" + length + ")";
					break;
				case "datetime":
					result = string.Empty;
					break;
				case "decimal":
					result = "(" + precision + "," + scale + ")";   
					break;
				case "float":
					result = string.Empty;
					break;
				case "image":
					result = string.Empty;
					break;
				case "money":
					result = string.Empty;
					break;
				case "nchar":
					result = "(" + length + ")";  
					break;
				case "ntext":
					result = string.Empty;
					break;
				case "numeric":
					result = "(" + precision + "," + scale + ")";
					break;
				case "nvarchar":
					result = "(" + length + ")"; 
					break;
				case "real":
					result = string.Empty;
					break;
				case "smalldatetime":
					result = string.Empty;
					break;
				case "smallint":
					result = string.Empty;
					break;
				case "smallmoney":
					result = string.Empty;
					break;
				case "timestamp":
					result = string.Empty;
					break;
				case "tinyint":
					result = string.Empty;
					break;
				case "uniqueidentifier":
					result = string.Empty;
					break;
				case "varbinary":
					result = "(" + length + ")"; 
					break;
				case "varchar":
					result = "(" + length + ")"; 
					break;
				default:
					result = string.Empty;
					break;
			}
			return result;
		}

		//根据数据库中的数据类型名返回对于的Sql版数据类型名		
		private string GetSqlDbTypeName(string sqlType)
		{
			// Maps a database type name to a member name of System.Data.SqlDbType, which the
			// method builders append after System.Data.SqlDbType. in generated MakeInParam calls.
			// numeric has no member of its own and is mapped to Decimal. Every name not listed,
			// sql_variant included, falls to Variant.
			string result = string.Empty;
			string typeName = sqlType.ToLower();
			switch(typeName)
			{
				case "int":
					result = "Int";
					break;	
				case "text":
					result = "Text";
					break;
				case "bigint":
					result = "BigInt";
					break;
				case "binary":                                                                
					result = "Binary";
					break;
				case "bit":
					result = "Bit";
					break;
				case "char":
					result = "Char";
					break;
				case "datetime":
					result = "DateTime";
					break;
				case "decimal":
					result = "Decimal";
					break;
				case "float":
					result = "Float";
					break;
				case "image":
					result = "Image";        
					break;
				case "money":
					result = "Money"; 
					break;
				case "nchar":
					result = "NChar";      
					break;
				case "ntext":
					result = "NText";   
					break;
				case "numeric":
					result = "Decimal";
					break;
				case "nvarchar":
					result = "NVarChar";
					break;
				case "real":
					result = "Real";          
					break;
				case "smalldatetime":
					result = "SmallDateTime"; 
					break;
				case "smallint":
					result = "SmallInt";
					break;
				case "smallmoney":
					result = "SmallMoney"; 
					break;
				case "timestamp":
					result = "Timestamp"; 
					break;
				case "tinyint":
					result = "TinyInt";
					break;
				case "uniqueidentifier":
					result = "UniqueIdentifier";
					break;
				case "varbinary":
					result = "VarBinary";
					break;
				case "varchar":
					result = "VarChar";
					break;
				default:
					result = "Variant";
					break;
			}
			return result;
		}
		public string BuildInsertProcedure(System.Windows.Forms.CheckedListBox listBox,string tableName,string tableDesc)
		{
			// Writes an insert procedure named tableName_Create. Its parameters and its inserted
			// columns are the unchecked columns, and checked columns are left out of both lists,
			// so the insert does not supply them. The script opens with a comment banner, declares
			// one parameter per unchecked column, and wraps the insert in a transaction that rolls
			// back when @@error is non-zero and commits otherwise.
			string result = string.Empty;
			string procName = tableName + "_Create";
			result = "------------------------------------\n";
			result += "--\n";
			result += "--用途：为" + tableDesc + "添加新数据\n";
			try
			{
				// ToString("D") writes today's date in the current culture's long date pattern.
				// The catch is empty and the finally appends the next banner line, so the banner
				// keeps its shape even if the date line is not written. Every script builder below
				// repeats this block.
				result += "--时间：" + System.DateTime.Today.ToString("D") + "\n";
			}
			catch{}
			finally
			{
				result += "--\n";
			}
			result += "--\n";
			result += "-------------------------------------\n";

			result += "CREATE PROCEDURE dbo." + procName + "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					// Item i of the list box is read from the bound ArrayList at the same index.
					// The list box must therefore be bound to that ArrayList with its items in the
					// same order, and every loop in this class relies on that pairing.
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "@" + column.Name + " " + column.Type + this.GetSqlTypeSize(column.Type,column.Length,column.Xprec,column.Xscale) + ",\n";
				}	
			}
			// Each parameter line ends in a comma and a newline. Removing one character two places
			// from the end drops the last comma and keeps the newline, so "@Price money,\n"
			// becomes "@Price money\n".
			result = result.Remove(result.Length - 2 , 1);
			result += "AS\n";
			result += "begin tran\n";
			result += "insert into " + tableName + " (";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += column.Name + ",";
				}
			}
			// Drops the comma after the last column name. The values list below is trimmed the
			// same way, and both lists walk the unchecked columns in the same order, so each
			// column lines up with its @parameter.
			result = result.Remove(result.Length - 1 , 1);
			result += ") values(";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "@" + column.Name + ",";
				}
			}
			result = result.Remove(result.Length - 1 , 1);
			result += ")";
			// The generated tail checks @@error right after the insert, rolling back on failure
			// and committing otherwise. The update and delete scripts end with the same tail.
			result += "\nif @@error!=0\n\tbegin\n\t\trollback\n\tend\nelse\n\tbegin\n\t\tcommit\n\tend";
			return result;
		}
		public string BuildUpdateProcedure(System.Windows.Forms.CheckedListBox listBox,string tableName,string tableDesc)
		{
			// Writes tableName_Update. Unlike the other procedure scripts, it declares a parameter
			// for every column, checked or not, because unchecked columns appear in the SET list
			// and checked columns in the WHERE clause, and both need values.
			string result = string.Empty;
			string procName = tableName + "_Update";
			result = "------------------------------------\n";
			result += "--\n";
			result += "--用途：为" + tableDesc + "更新数据\n";
			
			try
			{
				result += "--时间：" + System.DateTime.Today.ToString("D") + "\n";
			}
			catch{}
			finally
			{
				result += "--\n";
			}
			result += "--\n";
			result += "-------------------------------------\n";

			result += "CREATE PROCEDURE dbo." + procName + "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
				result += "@" + column.Name + " " + column.Type + this.GetSqlTypeSize(column.Type,column.Length,column.Xprec,column.Xscale) + ",\n";
			}
			// The comma trim runs only when at least one column exists. With no columns the header
			// ends at the procedure name.
			if(listBox.Items.Count > 0)
			{
			result = result.Remove(result.Length - 2 , 1);
			}
			result += "AS\n";
			result += "begin tran\n";

			result += "update " + tableName + " set ";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					// Each unchecked column becomes name=@name in the SET list, giving for example
					// Title=@Title,Price=@Price once the trailing comma is removed.
					result += column.Name + "=@" + column.Name + ",";
				}
			}
			if(listBox.Items.Count > 0)
			{
			result = result.Remove(result.Length - 1 , 1);
			}
			result += " where ";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					// Checked columns are joined with " and ", giving for example Id=@Id and
					// Code=@Code once the last separator is removed.
					result += column.Name + "=@" + column.Name + " and ";
				}
			}
			// Five characters is the length of the trailing " and ". When no column is checked,
			// nothing follows " where ". Removing its seven characters deletes the keyword, which
			// keeps the statement well-formed; the update then has no filter and affects every
			// row.
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 5 , 5);
			}
			else
			{
			result = result.Remove(result.Length - 7 , 7);
			}
			result += "\nif @@error!=0\n\tbegin\n\t\trollback\n\tend\nelse\n\tbegin\n\t\tcommit\n\tend";
			return result;
		}
		public string BuildDeleteProcedure(System.Windows.Forms.CheckedListBox listBox,string tableName,string tableDesc)
		{
			// Writes a delete procedure whose parameters and WHERE clause use only the checked
			// columns. It uses the same transaction pattern as the insert script.
			string result= string.Empty;
			string procName = tableName + "_Delete";
			result = "------------------------------------\n";
			result += "--\n";
			result += "--用途：从" + tableDesc + "表中删除数据\n";
			
			try
			{
				result += "--时间：" + System.DateTime.Today.ToString("D") + "\n";
			}
			catch{}
			finally
			{
				result += "--\n";
			}
			result += "--\n";
			result += "-------------------------------------\n";

			// Builds the name suffix: the first checked column adds By plus its name, and each
			// later one adds And plus its name. With Id and Code checked on table Orders the
			// result is Orders_DeleteByIdAndCode. BuildDeleteMethods computes the same suffix so
			// that it calls this procedure, so the two loops must stay in step.
			int count = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(count == 0)
					{
						procName = procName + "By" + column.Name;
					}
					if(count > 0)
					{
						procName = procName + "And" + column.Name;
					}
					count++;
				}
			}
			result += "CREATE PROCEDURE dbo." + procName + "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "@" + column.Name + " " + column.Type + this.GetSqlTypeSize(column.Type,column.Length,column.Xprec,column.Xscale) + ",\n";
				}	
			}
			// The parameter-list comma is trimmed only when a checked column produced a line.
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 2 , 1);
			}
			result += "AS\n";
			result += "begin tran\n";

			result += "delete from " + tableName + " where ";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += column.Name + "=@" + column.Name + " and ";
				}
			}

			// Trims the same way as the update script: five characters remove the last " and ", or
			// seven remove a bare " where " when nothing is checked. In the second case the script
			// deletes every row.
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 5 , 5);
			}
			else
			{
			result = result.Remove(result.Length - 7 , 7);
			}
			result += "\nif @@error!=0\n\tbegin\n\t\trollback\n\tend\nelse\n\tbegin\n\t\tcommit\n\tend";
			return result;
		}
		public string BuildSelectInfoProcedure(System.Windows.Forms.CheckedListBox listBox,string tableName,string tableDesc)
		{
			// Writes tableName_SelectInfo plus the By/And suffix, returning select * filtered by
			// the checked columns. No transaction is opened because the script only reads. The
			// reader, list, dataset and init method builders all call this procedure name.
			string result= string.Empty;
			string procName = tableName + "_SelectInfo";
			int count = 0;
			result = "------------------------------------\n";
			result += "--\n";
			result += "--用途：从" + tableDesc + "表中选择数据\n";
			
			try
			{
				result += "--时间：" + System.DateTime.Today.ToString("D") + "\n";
			}
			catch{}
			finally
			{
				result += "--\n";
			}
			result += "--\n";
			result += "-------------------------------------\n";

			// Uses the same suffix rule as the delete script: By for the first checked column, And
			// for each later one.
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(count == 0)
					{
						procName = procName + "By" + column.Name;
					}
					if(count > 0)
					{
						procName = procName + "And" + column.Name;
					}
					count++;
				}
			}
			result += "CREATE PROCEDURE dbo." + procName + "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "@" + column.Name + " " + column.Type + this.GetSqlTypeSize(column.Type,column.Length,column.Xprec,column.Xscale) + ",\n";
				}	
			}
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 2 , 1);
			}
			result += "AS\n";

			// select * returns every column of the table, whichever boxes are checked. Only the
			// filter depends on the checks.
			result += "select * from " + tableName + " where ";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result = result + column.Name + "=@" + column.Name + " and ";
				}
			}

			// With no checked column, the seven-character " where " is removed, so the procedure
			// returns every row.
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 5 , 5);
			}
			else
			{
			result = result.Remove(result.Length - 7 , 7);
			}
			return result;
		}
		public string BuildSelectXmlProcedure(System.Windows.Forms.CheckedListBox listBox,string tableName,string tableDesc)
		{
			// Matches the SelectInfo script except for two things. The name is
			// tableName_SelectXMLInfo plus the suffix, and a for xml auto clause makes SQL Server
			// return the rows as XML. BuildSelectXmlMethods calls this procedure and hands the
			// result back as an XmlReader.
			string result= string.Empty;
			string procName = tableName + "_SelectXMLInfo";
			int count = 0;
			result = "------------------------------------\n";
			result += "--\n";
			result += "--用途：从" + tableDesc + "表中选择数据，生成一个可由xml文档，给xmlReader读取。\n";
			
			try
			{
				result += "--时间：" + System.DateTime.Today.ToString("D") + "\n";
			}
			catch{}
			finally
			{
				result += "--\n";
			}
			result += "--\n";
			result += "-------------------------------------\n";

			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(count == 0)
					{
						procName = procName + "By" + column.Name;
					}
					if(count > 0)
					{
						procName = procName + "And" + column.Name;
					}
					count++;
				}
			}
			result += "CREATE PROCEDURE dbo." + procName + "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "@" + column.Name + " " + column.Type + this.GetSqlTypeSize(column.Type,column.Length,column.Xprec,column.Xscale) + ",\n";
				}	
			}
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 2 , 1);
			}
			result += "AS\n";

			result += "select * from " + tableName + " where ";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result = result + column.Name + "=@" + column.Name + " and ";
				}
			}

			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 5 , 5);
			}
			else
			{
			result = result.Remove(result.Length - 7 , 7);
			}
			// for xml auto has to follow the WHERE clause, so it is appended only after the
			// trailing separator has been trimmed.
			result += " for xml auto"; 
			return result;
		}
		public string BuildCheckExistProcedure(System.Windows.Forms.CheckedListBox listBox,string tableName,string tableDesc)
		{
			// Writes tableName_CheckExist, whose result is a single value computed with case when
			// exists: 1 when a row matches the checked columns, and 0 otherwise.
			string result= string.Empty;
			string procName = tableName + "_CheckExist";
			result = "------------------------------------\n";
			result += "--\n";
			result += "--用途：从" + tableDesc + "表中检查是否存在符合条件的记录。\n";
			
			try
			{
				result += "--时间：" + System.DateTime.Today.ToString("D") + "\n";
			}
			catch{}
			finally
			{
				result += "--\n";
			}
			result += "--\n";
			result += "-------------------------------------\n";

			// This script uses Of instead of By for the first column, as in
			// Users_CheckExistOfEmail. BuildExistsMethods builds the same Of/And suffix.
			int count = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(count == 0)
					{
						procName = procName + "Of" + column.Name;
					}
					if(count > 0)
					{
						procName = procName + "And" + column.Name;
					}
					count++;
				}
			}
			result += "CREATE PROCEDURE dbo." + procName + "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "@" + column.Name + " " + column.Type + this.GetSqlTypeSize(column.Type,column.Length,column.Xprec,column.Xscale) + ",\n";
				}	
			}
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 2 , 1);
			}
			result += "AS\n";

			result = result + "select case when exists (select 1 from " + tableName + " where ";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result = result + column.Name + "=@" + column.Name + " and ";
				}
			}

			// With no checked column the subquery has no filter, so the result is 1 whenever the
			// table holds any row.
			if(listBox.CheckedItems.Count > 0)
			{
			result = result.Remove(result.Length - 5 , 5);
			}
			else
			{
			result = result.Remove(result.Length - 7 , 7);
			}
			// Closes the exists subquery and the case expression opened above.
			result += ") then 1 else 0 end";
			return result;
		}
		private string FormatName(string name, NameStyle style)
		{
			// Turns an underscore-separated column name into a member name. With NameStyle.属性
			// every segment is capitalized and joined, so user_name becomes UserName. With any
			// other style the first segment is kept as written behind an m_ prefix and the rest
			// are capitalized, so user_name becomes m_userName. A name without underscores is a
			// single segment: Price gives Price or m_Price. Each segment needs at least one
			// character, because Capitalize reads its first letter.
			string result = string.Empty;
			if(style == NameStyle.属性)
			{
				string[] parts = name.Split('_');
				for(int i = 0;i < parts.Length;i++)
				{
					result += this.Capitalize(parts[i]);
				}
			}
			else
			{
				string[] parts = name.Split('_');
				int count = 0;
				for(int i = 0;i < parts.Length;i++)
				{
					// count is 0 only on the first segment, so only that segment keeps its
					// original casing.
					if(count == 0)
					{
						result = result + "m_" + parts[i];
					}
					else
					{
						result += this.Capitalize(parts[i]);
					}
					count++;
				}
			}
			return result;
		}
		private string Capitalize(string text)
		{
			// Uppercases the first character and leaves the rest unchanged, so order becomes Order
			// and ID stays ID. An empty string has no first character, and Substring throws.
			string result = string.Empty;
			result = text.Substring(0,1).ToUpper();
			result += text.Substring(1,text.Length - 1);
			return result;
		}
		private bool StartsWithUpper(string text)
		{
			// Tests only ASCII A to Z on the first character, so a leading non-ASCII letter counts
			// as not uppercase. The text must be non-empty for ToCharArray(0,1). Callers use the
			// result to decide whether a generated variable gets a leading underscore.
			bool result = false;
			char[] chars = text.ToCharArray(0,1);
			char first = chars[0];
			if(first >= 'A' && first <= 'Z')
			{
				result = true;
			}
			return result;
		}
		private string Uncapitalize(string text)
		{
			// Lowercases only the first character, turning a property name such as UserName into
			// the parameter or variable name userName.
			string result = string.Empty;
			result = text.Substring(0,1).ToLower();
			result += text.Substring(1,text.Length - 1);
			return result;
		}
		//为要写入源文件创建类的字段和属性
		public string BuildFieldsAndProperties(System.Windows.Forms.CheckedListBox listBox)
		{
			// Emits one private field and one public get/set property for each column, checked or
			// not. Fields and properties are collected in separate strings and joined at the end,
			// so the output lists all the fields first and then all the properties. For column
			// user_name of type nvarchar, the field is private String m_userName; and the property
			// is public String UserName, which wraps it.
			string result = string.Empty;
			string fieldName = string.Empty;
			string fields = string.Empty; //字段
			string properties = string.Empty; //属性
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
				fieldName = this.FormatName(column.Name,NameStyle.私有变量);
				fields += "\n\tprivate " + this.GetCSharpType(column.Type) + " " + fieldName + ";";// 注解:在文件中写入字段和属性   
				// When the column has a CHName, it is appended as a trailing line comment on the
				// field and reused as the property's XML summary. An empty CHName adds nothing to
				// either.
				fields += ( column.CHName == string.Empty)?string.Empty:"\t//" + column.CHName;
				properties += ( column.CHName == string.Empty)?string.Empty:"\n\t///<summary>\n\t///" + column.CHName + "\n\t///</summary>";
				properties += "\n\tpublic " + this.GetCSharpType(column.Type) + " " + this.FormatName(column.Name,NameStyle.属性);// 注解:在文件中写入字段和属性
				properties += "\n\t{\n\t\tget { return " + fieldName + ";}\n\t\tset { " + fieldName + " = value;}\n\t}";
			}
			result = fields;
			result += "\n";
			result += properties;
			return result;
		}
		public string BuildConstructor(System.Windows.Forms.CheckedListBox listBox,string className,string entityType,int version)
		{
			// Builds a constructor whose parameters are the checked columns, each assigned to its
			// m_ field. Version 1 names the constructor after className, version 2 after the last
			// segment of entityType, and any other version leaves the name empty. With columns id
			// and user_name both checked, the parameters are Int32 id,String userName and the body
			// assigns this.m_id and this.m_userName.
			string result = string.Empty;
			string name = string.Empty;
			if(version == 1)
			{
				name = className;
			}
			else if(version == 2)
			{
				name = this.GetShortTypeName(entityType);
			}
			result += "\n\tpublic " + name + "(";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
				}
			}
			// Drops the comma after the last parameter. With no checked column the list stays
			// empty and there is no comma to drop.
			if(listBox.CheckedItems.Count != 0)
			{
				result = result.Remove(result.Length - 1,1);
			}
			result += ")\n\t{";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "\n\t\tthis." + this.FormatName(column.Name,NameStyle.私有变量) + " = " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ";";
				}
			}
			result += "\n\t}";
			return result;
		}
		private string GetShortTypeName(string typeName)
		{
			// Keeps the text after the last dot, so App.Model.UserInfo gives UserInfo and a name
			// without dots is returned whole. Surrounding spaces are trimmed first.
			string[] parts = typeName.Trim().Split('.');
			return parts[parts.Length-1];
		}
		public string BuildCreateMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string nameSpace,string entityType,int version,bool useCache)
		{
			// Generates Create methods that call tableName_Create with the unchecked columns,
			// matching BuildInsertProcedure. Version 1 emits one method that takes each value as a
			// parameter, creates a Database instance, and closes and disposes it after running the
			// procedure. Version 2 emits two overloads that use static Database calls: one takes
			// the values, and the other takes an entityType object whose properties supply them.
			// Any other version returns an empty string.
			string result = string.Empty;
			if(version == 1)
			{
				result = "\n\tpublic bool Create(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(!(listBox.GetItemChecked(i)))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				// The comma is trimmed only if at least one column is unchecked, which means some
				// parameter was written.
				if(listBox.CheckedItems.Count != listBox.Items.Count)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(!(listBox.GetItemChecked(i)))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						// Each value becomes a MakeInParam call with the @name, the SqlDbType
						// member from GetSqlDbTypeName, a size, and the camel-case parameter name.
						// text and ntext get size 0, and every other type gets its Length. For
						// example, a varchar(20) column Code becomes
						// data.MakeInParam("@Code",System.Data.SqlDbType.VarChar,20,code). The
						// text test is an exact lowercase comparison.
						result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
					}
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};\n";
				result += "\t\tint reval = data.RunProc(\"" + tableName + "_Create\",prams);\n";
				result += "\t\tdata.Close();\n\t\tdata.Dispose();\n";
				// The generated method reports success for any RunProc result other than -1.
				result += "\t\tif(reval != -1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\tpublic bool Create(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(!(listBox.GetItemChecked(i)))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count != listBox.Items.Count)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{";
				// With useCache, the generated code first asks ParamsCache for a parameter set
				// stored under the connection string and the procedure name. On a hit it only
				// assigns new values with AssignParameterValues. On a miss it builds the array
				// with MakeInParam and stores it. The values passed to AssignParameterValues and
				// the MakeInParam entries come from the same loop filter in the same order, which
				// keeps each value on the right parameter.
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_Create\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(!(listBox.GetItemChecked(i)))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					// count, gathered in the loop above, sizes the new array so that it equals the
					// number of MakeInParam entries written next.
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(!(listBox.GetItemChecked(i)))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_Create\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(!(listBox.GetItemChecked(i)))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tint reval = Database.RunProc(\"" + tableName + "_Create\",prams);";
				result += "\n\t\tif(reval != -1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
				result += "\n\n\tpublic bool Create(";
				// The variable name is the short type name with its first letter lowercased. It
				// gets a leading underscore when that name did not start with an uppercase ASCII
				// letter. UserInfo gives userInfo, while userInfo gives _userInfo, so the variable
				// never has exactly the same spelling as the type.
				string variableName = (this.StartsWithUpper(this.GetShortTypeName(entityType)) ? string.Empty : "_") + this.Uncapitalize(this.GetShortTypeName(entityType));
				result += entityType + " " + variableName;
				result += ")\n\t{";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_Create\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(!(listBox.GetItemChecked(i)))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							// In the entity overload the values are read from the object's
							// properties, such as userInfo.UserName, instead of from method
							// parameters.
							result += "," + variableName + "." + this.FormatName(column.Name,NameStyle.属性);
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(!(listBox.GetItemChecked(i)))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_Create\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(!(listBox.GetItemChecked(i)))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tint reval = Database.RunProc(\"" + tableName + "_Create\",prams);";
				result += "\n\t\tif(reval != -1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			return result;
		}
		public string BuildUpdateMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string nameSpace,string entityType,int version,bool useCache)
		{
			// Generates Update methods that call tableName_Update with every column, matching
			// BuildUpdateProcedure, which declares a parameter for each column. Version 1 takes no
			// arguments and reads the values from this object's properties; version 2 takes an
			// entityType object. Version 1 reports success only when RunProc returns exactly 1,
			// and version 2 for any result other than -1.
			string result = string.Empty;
			if(version == 1)
			{
				result = "\n\tpublic bool Update()\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					// There is no checked test here. Key and data columns alike are passed in list
					// order, which is the order in which the procedure declares them.
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + ",this." + this.FormatName(column.Name,NameStyle.属性) + "),";
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};\n";
				result += "\t\tint reval = data.RunProc(\"" + tableName + "_Update\",prams);\n";
				result += "\t\tdata.Close();\n\t\tdata.Dispose();\n";
				result += "\t\tif(reval == 1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\tpublic bool Update(";
				string variableName = (this.StartsWithUpper(this.GetShortTypeName(entityType)) ? string.Empty : "_") + this.Uncapitalize(this.GetShortTypeName(entityType));
				result += entityType + " " + variableName;
				result += ")\n\t{";
				// The cache key is the connection string and tableName_Update. As in
				// BuildCreateMethods, a hit only reassigns values, here taken from the entity's
				// properties.
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_Update\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "," + variableName + "." + this.FormatName(column.Name,NameStyle.属性);
						count++;
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + "),";
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_Update\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + "),";
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tint reval = Database.RunProc(\"" + tableName + "_Update\",prams);";
				result += "\n\t\tif(reval != -1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			return result;
		}
		public string BuildDeleteMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string entityName,int version,bool useCache)
		{
			// Generates Delete methods that take the checked columns as parameters. They call
			// tableName_Delete plus the By/And suffix built below, the same name
			// BuildDeleteProcedure gives the procedure. Version 1 succeeds only on a RunProc
			// result of 1, and version 2 on anything other than -1.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			// Applies the same suffix rule as the procedure scripts: Orders with Id checked gives
			// _DeleteById, and checking Code as well gives _DeleteByIdAndCode.
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "By" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "\n\tpublic bool Delete(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
					}
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};";
				result += "\n\t\tint reval = data.RunProc(\"" + tableName + "_Delete" + suffix + "\",prams);";
				result += "\n\t\tdata.Close();\n\t\tdata.Dispose();";
				result += "\n\t\tif(reval == 1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\tpublic bool Delete(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_Delete" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_Delete" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tint reval = Database.RunProc(\"" + tableName + "_Delete" + suffix + "\",prams);";
				result += "\n\t\tif(reval != -1)\n\t\t{\n\t\t\treturn true;\n\t\t}\n\t\telse\n\t\t{\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			return result;
		}
		public string BuildSelectMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string entityName,int version,bool useCache)
		{
			// Generates methods that run tableName_SelectInfo plus the suffix for the checked
			// columns. Version 1 emits Select plus the suffix, such as SelectById, which returns
			// the SqlDataReader. Version 2 emits void Select with an out SqlDataReader parameter,
			// so its overloads differ only in their key parameters.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "By" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "\n\tpublic SqlDataReader Select" + suffix + "(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlDataReader reader = null;";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
					}
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};\n";
				// The reader comes back through RunProc's out parameter and is returned to the
				// caller open.
				result += "\t\tdata.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out reader);\n";
				result += "\t\treturn reader;\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\tpublic void Select(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				// Version 2 needs no comma trim, because the out parameter always follows the
				// comma after the last key parameter.
				result += "out SqlDataReader reader";
				result += ")\n\t{";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tDatabase.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out reader);";
				result += "\n\t}";
			}
			return result;
		}
		public string BuildSelectDataSetMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string entityName,int version,bool useCache)
		{
			// Generates a version 2 method that fills an out DataSet from tableName_SelectInfo
			// plus the suffix, using the same parameter and cache pattern as BuildSelectMethods.
			// For version 1 the result is only a C# line comment saying the method needs version 2
			// of Database.cs. Any other version gives an empty string.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "By" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "//SelectToDataSet方法只在Database.cs为V2.0中受支持。";
			}
			if(version == 2)
			{
				result = "\n\tpublic void Select(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				// The out DataSet parameter follows the trailing comma of the key parameters, so
				// no trim is needed here either.
				result += "out System.Data.DataSet ds";
				result += ")\n\t{";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tDatabase.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out ds);";
				result += "\n\t}";
			}
			return result;
		}
		public string BuildSelectXmlMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string entityName,int version,bool useCache)
		{
			// Follows the same pattern as BuildSelectDataSetMethods, but the generated method
			// calls tableName_SelectXMLInfo plus the suffix, the procedure built by
			// BuildSelectXmlProcedure. It returns an out System.Xml.XmlReader.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "By" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "//SelectToXmlReader方法只在Database.cs为V2.0中受支持。";
			}
			if(version == 2)
			{
				result = "\n\tpublic void Select(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				result += "out System.Xml.XmlReader xmlReader";
				result += ")\n\t{";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_SelectXMLInfo" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_SelectXMLInfo" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tDatabase.RunProc(\"" + tableName + "_SelectXMLInfo" + suffix + "\",prams,out xmlReader);";
				result += "\n\t}";
			}
			return result;
		}
		public string BuildSelectListMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string nameSpace,string entityType,int version,bool useCache)
		{
			// Generates methods that run tableName_SelectInfo plus the suffix and turn every row
			// into an object added to an ArrayList. Version 1 returns the list and creates
			// className objects, assigning their m_ fields. Version 2 fills an out list with
			// entityType objects through their properties. For each row, all columns are copied,
			// not only the checked ones.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "By" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "\n\tpublic System.Collections.ArrayList Select" + suffix + "(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlDataReader reader = null;";
				result += "\n\t\tSystem.Collections.ArrayList list = new System.Collections.ArrayList();";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
					}
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};\n";
				result += "\t\tdata.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out reader);\n";
				result += "\t\twhile(reader.Read())\n\t\t{";
				// The className variable follows the same underscore rule as the entity variables:
				// Order gives order, and order gives _order.
				string variableName = (this.StartsWithUpper(className) ? string.Empty : "_") + this.Uncapitalize(className);
				result += "\n\t\t\t" + className + " " + variableName + " = new " + className + "();";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					// The conversion for each column is chosen in this order. Strings take
					// ToString(). Guid columns are rebuilt with new System.Guid from the text.
					// Other nullable columns keep the object's current value when the reader holds
					// DBNull, and otherwise parse the text with the type's Parse. Non-nullable
					// columns are parsed directly. Because the Guid test comes before IsNullAble,
					// a nullable Guid column still takes the new System.Guid branch.
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.私有变量) + " = reader[\"" + column.Name + "\"].ToString();";
					}
					else if(this.GetCSharpType(column.Type) == "System.Guid")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.私有变量) + "  = new System.Guid(reader[\"" + column.Name + "\"].ToString());";
					}
					else if(column.IsNullAble)
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.私有变量) + " = reader[\"" + column.Name + "\"]==System.DBNull.Value?" + variableName + "." + this.FormatName(column.Name,NameStyle.私有变量) + ":" + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
					else
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.私有变量) + " = " + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
				}
				result += "\n\t\t\tlist.Add(" + variableName + ");";
				result += "\n\t\t}";
				// The generated version 1 method closes the reader, then closes and disposes the
				// Database object, and then returns the list.
				result += "\n\t\treader.Close();";
				result += "\n\t\tdata.Close();";
				result += "\n\t\tdata.Dispose();";
				result += "\n\t\treturn list;";
				result += "\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\tpublic void Select(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				result += "out System.Collections.ArrayList list";
				result += ")\n\t{";
				result += "\n\t\tSqlDataReader reader = null;";
				// The out list is assigned before any database call, so it is already an empty
				// list when no rows come back.
				result += "\n\t\tlist = new System.Collections.ArrayList();";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tDatabase.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out reader);\n";
				result += "\t\twhile(reader.Read())\n\t\t{";
				// Version 2 declares each row object with the full entityType and the short-name
				// variable rule, as in App.Model.OrderInfo orderInfo = new App.Model.OrderInfo();.
				string variableName = (this.StartsWithUpper(this.GetShortTypeName(entityType)) ? string.Empty : "_") + this.Uncapitalize(this.GetShortTypeName(entityType));
				result += "\n\t\t\t" + entityType + " " + variableName + " = new " + entityType + "();";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					// Uses the same conversion order as version 1, writing to properties instead
					// of m_ fields.
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = reader[\"" + column.Name + "\"].ToString();";
					}
					else if(this.GetCSharpType(column.Type) == "System.Guid")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + "  = new System.Guid(reader[\"" + column.Name + "\"].ToString());";
					}
					else if(column.IsNullAble)
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = reader[\"" + column.Name + "\"]==System.DBNull.Value?" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + ":" + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
					else
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = " + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
				}
				result += "\n\t\t\tlist.Add(" + variableName + ");";
				result += "\n\t\t}";
				result += "\n\t\treader.Close();";
				result += "\n\t}";
			}
			return result;
		}
		public string BuildInitMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string nameSpace,string entityType,int version,bool useCache)
		{
			// Generates Init methods that load the first row of tableName_SelectInfo plus the
			// suffix. Version 1 copies every column into this object's m_ fields and returns
			// whether a row was found. Version 2 creates an entityType object in an out parameter,
			// fills its properties, and sets it to null when no row comes back. Both close the
			// reader in either branch, and version 1 also closes and disposes its Database object
			// there.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "By" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "\n\tpublic bool Init(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlDataReader reader = null;";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
					}
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};\n";
				result += "\t\tdata.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out reader);\n";
				// Only the first row is read. Any further rows are left unread when the reader is
				// closed.
				result += "\t\tif(reader.Read())\n\t\t{";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\tthis." + this.FormatName(column.Name,NameStyle.私有变量) + " = reader[\"" + column.Name + "\"].ToString();";
					}
					else if(this.GetCSharpType(column.Type) == "System.Guid")
					{
						result += "\n\t\t\tthis." + this.FormatName(column.Name,NameStyle.私有变量) + " = new System.Guid(reader[\"" + column.Name + "\"].ToString());";
					}
					else if(column.IsNullAble)
					{
						result += "\n\t\t\tthis." + this.FormatName(column.Name,NameStyle.私有变量) + " = reader[\"" + column.Name + "\"]==System.DBNull.Value?this." + this.FormatName(column.Name,NameStyle.私有变量) + ":" + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
					else
					{
						result += "\n\t\t\tthis." + this.FormatName(column.Name,NameStyle.私有变量) + " = " + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
				}
				result += "\n\t\t\treader.Close();";
				result += "\n\t\t\tdata.Close();";
				result += "\n\t\t\tdata.Dispose();";
				result += "\n\t\t\treturn true;";
				result += "\n\t\t}\n\t\telse";
				result += "\n\t\t{";
				result += "\n\t\t\treader.Close();";
				result += "\n\t\t\tdata.Close();";
				result += "\n\t\t\tdata.Dispose();";
				result += "\n\t\t\treturn false;";
				result += "\n\t\t}";
				result += "\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\tpublic bool Init(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				string variableName = (this.StartsWithUpper(this.GetShortTypeName(entityType)) ? string.Empty : "_") + this.Uncapitalize(this.GetShortTypeName(entityType));
				// Version 2 needs no comma trim, because the out entity parameter follows the key
				// parameters.
				result += "out " + entityType + " " + variableName;
				result += ")\n\t{";
				result += "\n\t\tSqlDataReader reader = null;";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_SelectInfo" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tDatabase.RunProc(\"" + tableName + "_SelectInfo" + suffix + "\",prams,out reader);";
				result += "\n\t\tif(reader.Read())\n\t\t{";
				// The object is created only inside the row branch. The else branch assigns null,
				// so the out parameter is set on every path.
				result += "\n\t\t\t" + variableName + " = new " + entityType + "();";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = reader[\"" + column.Name + "\"].ToString();";
					}
					else if(this.GetCSharpType(column.Type) == "System.Guid")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + "  = new System.Guid(reader[\"" + column.Name + "\"].ToString());";
					}
					else if(column.IsNullAble)
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = reader[\"" + column.Name + "\"]==System.DBNull.Value?" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + ":" + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
					else
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = " + this.GetCSharpType(column.Type) + ".Parse(reader[\"" + column.Name + "\"].ToString());";
					}
				}
				result += "\n\t\t\treader.Close();";
				result += "\n\t\t\treturn true;";
				result += "\n\t\t}\n\t\telse";
				result += "\n\t\t{";
				result += "\n\t\t\treader.Close();";
				result += "\n\t\t\t" + variableName + "=null;";
				result += "\n\t\t\treturn false;";
				result += "\n\t\t}";
				result += "\n\t}";
			}
			return result;
		}
		public string BuildExistsMethods(System.Windows.Forms.CheckedListBox listBox,string tableName,string className,string entityName,int version,bool useCache)
		{
			// Generates IsExist methods that call tableName_CheckExist plus the Of/And suffix,
			// matching BuildCheckExistProcedure. Version 1 tests the int that RunProc returns.
			// Version 2 reads the procedure's value through an out object, casts it to int, and
			// returns true when it is above zero.
			string result = string.Empty;
			string suffix = string.Empty;
			int keyCount = 0;
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(listBox.GetItemChecked(i))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(keyCount == 0)
					{
						suffix = suffix + "Of" + column.Name;
					}
					if(keyCount > 0)
					{
						suffix = suffix + "And" + column.Name;
					}
					keyCount++;
				}
			}
			if(version == 1)
			{
				result = "\n\t///<summary>\n\t///按条件检查数据库中是否已经存在\n\t///</summary>\n\tpublic bool IsExist(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{\n\t\t";
				result += "Database data = new Database();";
				result += "\n\t\tSqlParameter[] prams = {";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += "\n\t\t\t\t\t\tdata.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
					}
				}
				result = result.Remove(result.Length - 1,1);
				result += "\n\t\t\t\t\t};\n";
				result += "\t\tint reval = data.RunProc(\"" + tableName + "_CheckExist" + suffix + "\",prams);\n";
				// Both generated branches close and dispose the Database object before returning.
				result += "\t\tif(reval>0)\n\t\t{";
				result += "\n\t\t\tdata.Close();";
				result += "\n\t\t\tdata.Dispose();";
				result += "\n\t\t\treturn true;\n\t\t}";
				result += "\n\t\telse\n\t\t{";
				result += "\n\t\t\tdata.Close();";
				result += "\n\t\t\tdata.Dispose();";
				result += "\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			else if(version == 2)
			{
				result = "\n\t///<summary>\n\t///按条件检查数据库中是否已经存在相同记录\n\t///</summary>\n\tpublic bool IsExist(";
				for(int i = 0;i < listBox.Items.Count;i++)
				{
					if(listBox.GetItemChecked(i))
					{
						ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
						result += this.GetCSharpType(column.Type) + " " + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + ",";
					}
				}
				if(listBox.CheckedItems.Count > 0)
				{
					result = result.Remove(result.Length - 1,1);
				}
				result += ")\n\t{";
				if(useCache)
				{
					result += "\n\t\tSqlParameter[] prams = null;";
					result += "\n\t\tif(ParamsCache.GetCachedParameterSet(Database.ConnectionString,\"" + tableName + "_CheckExist" + suffix + "\",out prams))";
					result += "\n\t\t{";
					result += "\n\t\t\tDatabase.AssignParameterValues(prams";
					int count = 0;
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性));
							count++;
						}
					}
					result += ");";
					result += "\n\t\t}";
					result += "\n\t\telse";
					result += "\n\t\t{";
					result += "\n\t\t\tprams = new SqlParameter[" + count.ToString() + "]{";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t\t};";
					result += "\n\t\t\tParamsCache.CacheParameterSet(Database.ConnectionString,\"" + tableName + "_CheckExist" + suffix + "\",prams);";
					result += "\n\t\t}";
				}
				else
				{
					result += "\n\t\tSqlParameter[] prams = {";
					for(int i = 0;i < listBox.Items.Count;i++)
					{
						if(listBox.GetItemChecked(i))
						{
							ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
							result += "\n\t\t\t\t\t\tDatabase.MakeInParam(\"@" + column.Name + "\",System.Data.SqlDbType." + this.GetSqlDbTypeName(column.Type) + "," + (column.Type == "text" || column.Type == "ntext" ? "0" : column.Length.ToString()) + "," + this.Uncapitalize(this.FormatName(column.Name,NameStyle.属性)) + "),";
						}
					}
					result = result.Remove(result.Length - 1,1);
					result += "\n\t\t\t\t\t};";
				}
				result += "\n\t\tobject reval;";
				result += "\n\t\tDatabase.RunProc(\"" + tableName + "_CheckExist" + suffix + "\",prams,out reval);\n";
				// Unboxes the out value with an int cast before comparing it with zero.
				result += "\t\tif((int)reval>0)\n\t\t{";
				result += "\n\t\t\treturn true;\n\t\t}";
				result += "\n\t\telse\n\t\t{";
				result += "\n\t\t\treturn false;\n\t\t}\n\t}";
			}
			return result;
		}
		public string GetControlPrefix(string controlType)
		{
			// Returns a short name prefix for a control type name. The match is exact and
			// case-sensitive, so callers must use the casing written here, such as Dropdownlist
			// and Listbox. Any other name yields cc.
			string result = string.Empty;
			switch(controlType)
			{
				case "TextBox":
					result = "txt";
					break;
				case "Button":
					result = "btn";
					break;
				case "Label":
					result = "lbl";
					break;
				case "RegularExpressionValidator":
					result = "val";
					break;
				case "RequiredFieldValidator":
					result = "rfv";
					break;
				case "RangeValidator":
					result = "rng";
					break;
				case "CustomValidator":
					result = "cv";
					break;
				case "ValidationSummary":
					result = "vs";
					break;
				case "Dropdownlist":
					result = "ddl";
					break;
				case "Usercontrol":
					result = "ctl";
					break;
				case "CheckBox":
					result = "chk";
					break;
				case "CheckBoxlist":
					result = "chkl";
					break;
				case "Hyperlink":
					result = "hyp";
					break;
				case "Repeater":
					result = "rep";
					break;
				case "Radiobutton":
					result = "rdo";
					break;
				case "Radiobuttonlist":
					result = "rdol";
					break;
				case "Linkbutton":
					result = "lnkbtn";
					break;
				case "Image":
					result = "img";
					break;
				case "ImageButton":
					result = "imgbtn";
					break;
				case "Listbox":
					result = "lbx";
					break;
				case "DataGrid":
					result = "dg";
					break;
				case "Datalist":
					result = "dl";
					break;
				case "Panel":
					result = "pel";
					break;
				default:
					result = "cc";
					break;
			}
			return result;
		}
		//提供数据控件数据成员的代码
		public string BuildDataSourceProperty(System.Windows.Forms.CheckedListBox listBox,string entityType)
		{
			// Generates a DataSource property for a form. Its getter builds a new entityType
			// object from the txt text boxes of the unchecked columns, copying strings directly
			// and parsing every other type with its Parse method. Its setter casts value to
			// entityType and writes each unchecked column to both its txt box and its lbl label.
			// Control names are txt or lbl followed by the column's 属性-style name, such as
			// txtUserName.
			string result = string.Empty;
			string variableName = (this.StartsWithUpper(this.GetShortTypeName(entityType)) ? string.Empty : "_") + this.Uncapitalize(this.GetShortTypeName(entityType));
			result += "\n\tpublic object DataSource";
			result += "\n\t{";
			result += "\n\t\tget";
			result += "\n\t\t{";
			// The getter creates a fresh object on every read, so reading DataSource twice yields
			// two separate objects.
			result += "\n\t\t\t"+ entityType + " " + variableName + " = new " + entityType + "();";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = this.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text;";
					}
					else
					{
						// Parse receives the text box's Text as it stands, so the text must be in
						// a form that the type's Parse accepts, such as 42 for Int32.
						result += "\n\t\t\t" + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + " = " + this.GetCSharpType(column.Type) + ".Parse(this.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text);";
					}
				}
			}
			result += "\n\t\t\treturn " + variableName + ";";
			result += "\n\t\t}";
			result += "\n\t\tset";
			result += "\n\t\t{";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\tthis.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text = ((" + entityType + ")value)." + this.FormatName(column.Name,NameStyle.属性) + ";";
					}
					else if(column.Type.ToLower()=="datetime" || column.Type.ToLower()=="smalldatetime")
					{
						result += "\n\t\t\tthis.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text = ((" + entityType + ")value)." + this.FormatName(column.Name,NameStyle.属性) + ".ToString(\"d\");";
					}
					else
					{
						result += "\n\t\t\tthis.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text = ((" + entityType + ")value)." + this.FormatName(column.Name,NameStyle.属性) + ".ToString();";
					}
				}
			}
			// A blank line separates the text-box assignments from the label assignments in the
			// generated setter.
			result += "\n";
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\tthis.lbl" + this.FormatName(column.Name,NameStyle.属性) + ".Text = ((" + entityType + ")value)." + this.FormatName(column.Name,NameStyle.属性) + ";";
					}
					else if(column.Type.ToLower()=="datetime" || column.Type.ToLower()=="smalldatetime")
					{
						result += "\n\t\t\tthis.lbl" + this.FormatName(column.Name,NameStyle.属性) + ".Text = ((" + entityType + ")value)." + this.FormatName(column.Name,NameStyle.属性) + ".ToString(\"d\");";
					}
					else
					{
						result += "\n\t\t\tthis.lbl" + this.FormatName(column.Name,NameStyle.属性) + ".Text = ((" + entityType + ")value)." + this.FormatName(column.Name,NameStyle.属性) + ".ToString();";
					}
				}
			}
			result += "\n\t\t}";
			result += "\n\t}";
			return result;
		}
		public string BuildFillControls(System.Windows.Forms.CheckedListBox listBox,string entityType)
		{
			// Emits the same text-box assignments as the DataSource setter, but reads from a
			// variable instead of from value. The variable name follows the short-type rule, such
			// as userInfo for App.Model.UserInfo, and the code that receives these lines must
			// declare it. No method signature or braces are generated.
			string result = string.Empty;
			string variableName = (this.StartsWithUpper(this.GetShortTypeName(entityType)) ? string.Empty : "_") + this.Uncapitalize(this.GetShortTypeName(entityType));
			for(int i = 0;i < listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(this.GetCSharpType(column.Type) == "String")
					{
						result += "\n\t\t\tthis.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text = " + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + ";";
					}
					else if(column.Type.ToLower()=="datetime" || column.Type.ToLower()=="smalldatetime")
					{
						result += "\n\t\t\tthis.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text = " + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + ".ToString(\"d\");";
					}
					else
					{
						result += "\n\t\t\tthis.txt" + this.FormatName(column.Name,NameStyle.属性) + ".Text = " + variableName + "." + this.FormatName(column.Name,NameStyle.属性) + ".ToString();";
					}
				}
			}
			return result;
		}
		public string BuildAspxTable(System.Windows.Forms.CheckedListBox listBox,string tableName)
		{
			// Builds ASP.NET markup for a two-column table with a title row, a spacer row, and one
			// cell per unchecked column. Each cell holds a caption, a text box named txt plus the
			// column name, and a hidden lbl label. Columns of exact type text span both cells with
			// a multi-line box. position tracks the slot of the next cell: odd means the left cell
			// of a row, even means the right cell.
			string result = string.Empty;
			// cellWidth always ends up as 50%, half of each two-cell row.
			string cellWidth = System.Convert.ToInt32("50").ToString() + "%";
			int position = 1;
			result = this.BuildTag(HtmlTag.TableBegin,string.Empty,string.Empty,"#1E3C7B",string.Empty,"98%",string.Empty);
			result += this.BuildTag(HtmlTag.TrBegin);
			// The title cell spans both columns, so the rows below can hold two cells each.
			result += this.BuildTag(HtmlTag.TdBegin,"#1E3C7B",string.Empty,string.Empty,string.Empty,string.Empty,"35","2");
			result = result + tableName + "的数据显示与处理片断";
			result += this.BuildTag(HtmlTag.TdEnd);
			result += this.BuildTag(HtmlTag.TrEnd);
			result += this.BuildTag(HtmlTag.TrBegin);
			result += this.BuildTag(HtmlTag.TdBegin,"#517DBF",string.Empty,string.Empty,string.Empty,string.Empty,"8","2");
			result += this.BuildTag(HtmlTag.TdEnd);
			result += this.BuildTag(HtmlTag.TrEnd);
			for(int i = 0;i< listBox.Items.Count;i++)
			{
				if(!(listBox.GetItemChecked(i)))
				{
					ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					// The first data row is opened here. Later rows are opened wherever a row is
					// closed, after a right-hand cell or a full-width text cell.
					if(position == 1)
					{
						result += this.BuildTag(HtmlTag.TrBegin);
					}
					if(position % 2 == 0)
					{
						// A text column needs the full width, so the current row is padded with
						// empty cells first. The count 2-(position-1)%2 gives 1 at an even
						// position, filling the empty right slot. It gives 2 at an odd position,
						// filling a row that was opened but has no cells yet.
						if(column.Type == "text")
						{
							for(int j = 0;j < 2-(position-1)%2;j++)
							{
								result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty);
								result += this.BuildTag(HtmlTag.TdEnd);
							}
							result += this.BuildTag(HtmlTag.TrEnd);
							result += this.BuildTag(HtmlTag.TrBegin);
							result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty,"2");
							// The caption is the CHName when there is one, otherwise the column
							// name, followed by a full-width colon.
							result = result + (column.CHName == string.Empty ? column.Name : column.CHName) + "：";
							result += "<br>";
							result = result + "<asp:TextBox ID=txt" + column.Name + " TextMode=MultiLine runat=server Width=550px Height=192px></asp:TextBox><asp:Label ID=lbl" + column.Name + " runat=server Visible=False></asp:Label>";
							result += this.BuildTag(HtmlTag.TdEnd);
							result += this.BuildTag(HtmlTag.TrEnd);
							result += this.BuildTag(HtmlTag.TrBegin);
							// Setting position to 2 before the increment below makes it 3, so the
							// next column starts in the left slot of the row just opened.
							position = 2;
						}
						else
						{
							// A right-hand cell completes the row, so the row is closed and a new
							// one is opened for the next column.
							result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty);
							result = result + (column.CHName == string.Empty ? column.Name : column.CHName) + "：";
							result += "<br>";
							result = result + "<asp:TextBox ID=txt"+column.Name+" runat=server width=168px></asp:TextBox><asp:Label id=lbl"+column.Name+" runat=server Visible=False></asp:Label>";
							result += this.BuildTag(HtmlTag.TdEnd);
							result += this.BuildTag(HtmlTag.TrEnd);
							result += this.BuildTag(HtmlTag.TrBegin);
						}
						
					}
					else
					{
						// At an odd position the open row has no cells yet, so the padding loop
						// writes two empty cells before the full-width row.
						if(column.Type == "text")
						{
							for(int j = 0;j < 2-(position-1)%2;j++)
							{
								result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty);
								result += this.BuildTag(HtmlTag.TdEnd);
							}
							result += this.BuildTag(HtmlTag.TrEnd);
							result += this.BuildTag(HtmlTag.TrBegin);
							result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty,"2");
							result = result + (column.CHName == string.Empty ? column.Name : column.CHName) + "：";
							result += "<br>";
							result = result + "<asp:TextBox id=txt" + column.Name + " TextMode=MultiLine runat=server Width=550px Height=192px></asp:TextBox><asp:Label id=lbl" + column.Name + " runat=server Visible=False></asp:Label>";
							result += this.BuildTag(HtmlTag.TdEnd);
							result += this.BuildTag(HtmlTag.TrEnd);
							result += this.BuildTag(HtmlTag.TrBegin);
							position = 2;
						}
						else
						{
							result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty);
							result = result + (column.CHName == string.Empty ? column.Name : column.CHName) + "：";
							result += "<br>";
							result = result + "<asp:TextBox id=txt"+column.Name+" runat=server width=168px></asp:TextBox><asp:Label id=lbl"+column.Name+" runat=server Visible=False></asp:Label>";
							result += this.BuildTag(HtmlTag.TdEnd);
						}
					}
					// position advances only for unchecked columns, since checked ones produce no
					// cell.
					position++;
				}
			}
			// Pads the last row with two empty cells when it was opened but not filled (odd
			// position), or one when only its left cell is used (even position). For three plain
			// columns position ends at 4, giving one empty right cell; for two it ends at 3,
			// giving a row of two empty cells.
			for(int j = 0;j < 2-(position-1)%2;j++)
			{
				result += this.BuildTag(HtmlTag.TdBegin,"#EBF0F9",string.Empty,string.Empty,"DataTableTd",cellWidth,string.Empty);
				result += this.BuildTag(HtmlTag.TdEnd);
			}
			result += this.BuildTag(HtmlTag.TrEnd);
			result += this.BuildTag(HtmlTag.TableEnd);
			return result;
		}
		private string BuildTag(HtmlTag tag,string bgColor,string align,string valign,string style,string width,string height,string colspan)
		{
			// Writes an opening or closing table tag. Each attribute is added only when its
			// argument is non-empty, always in the order bgColor, align, valign, style, width,
			// height, colspan, and values are written without quotes. Closing tags ignore the
			// attributes. Every tag except the opening table tag starts with a newline.
			string result = string.Empty;
			string attributes = string.Empty;
			if(bgColor != string.Empty)
			{
				attributes += " bgColor=" + bgColor;
			}
			if(align != string.Empty)
			{
				attributes += " align=" + align;
			}
			if(valign != string.Empty)
			{
				attributes += " valign=" + valign;
			}
			if(style != string.Empty)
			{
				attributes += " style=" + style;
			}
			if(width != string.Empty)
			{
				attributes += " width=" + width;
			}
			if(height != string.Empty)
			{
				attributes += " height=" + height;
			}
			if(colspan != string.Empty)
			{
				attributes += " colspan=" + colspan;
			}
			switch(tag)
			{
				case HtmlTag.TableBegin:
					// The opening table tag always carries border=0 cellspacing=0 cellpadding=0
					// ahead of any attributes passed in.
					result = "<table border=0 cellspacing=0 cellpadding=0" + attributes + ">";
					break;
				case HtmlTag.TrBegin:
					result = "\n<tr" + attributes + ">";
					break;
				case HtmlTag.TdBegin:
					result = "\n<td" + attributes + ">";
					break;
				case HtmlTag.TdEnd:
					result = "\n</td>";
					break;
				case HtmlTag.TrEnd:
					result = "\n</tr>";
					break;
				case HtmlTag.TableEnd:
					result = "\n</table>";
					break;
			}
			return result;
		}
		private string BuildTag(HtmlTag tag,string bgColor,string align,string valign,string style,string width,string height)
		{
			// Works like the overload above but without colspan. Most body cells of BuildAspxTable
			// come through here, with style DataTableTd and the 50% width.
			string result = string.Empty;
			string attributes = string.Empty;
			if(bgColor != string.Empty)
			{
				attributes += " bgColor=" + bgColor;
			}
			if(align != string.Empty)
			{
				attributes += " align=" + align;
			}
			if(valign != string.Empty)
			{
				attributes += " valign=" + valign;
			}
			if(style != string.Empty)
			{
				attributes += " style=" + style;
			}
			if(width != string.Empty)
			{
				attributes += " width=" + width;
			}
			if(height != string.Empty)
			{
				attributes += " height=" + height;
			}
			switch(tag)
			{
				case HtmlTag.TableBegin:
					result = "<table border=0 cellspacing=0 cellpadding=0" + attributes + ">";
					break;
				case HtmlTag.TrBegin:
					result = "\n<tr" + attributes + ">";
					break;
				case HtmlTag.TdBegin:
					result = "\n<td" + attributes + ">";
					break;
				case HtmlTag.TdEnd:
					result = "\n</td>";
					break;
				case HtmlTag.TrEnd:
					result = "\n</tr>";
					break;
				case HtmlTag.TableEnd:
					result = "\n</table>";
					break;
			}
			return result;
		}
		private string BuildTag(HtmlTag tag,string bgColor,string style,string height)
		{
			// This smaller overload takes only bgColor, style and height, written in that order
			// when non-empty.
			string result = string.Empty;
			string attributes = string.Empty;
			if(bgColor != string.Empty)
			{
				attributes += " bgColor=" + bgColor;
			}
			if(style != string.Empty)
			{
				attributes += " style=" + style;
			}
			if(height != string.Empty)
			{
				attributes += " height=" + height;
			}
			switch(tag)
			{
				case HtmlTag.TableBegin:
					result = "<table border=0 cellspacing=0 cellpadding=0" + attributes + ">";
					break;
				case HtmlTag.TrBegin:
					result = "\n<tr" + attributes + ">";
					break;
				case HtmlTag.TdBegin:
					result = "\n<td" + attributes + ">";
					break;
				case HtmlTag.TdEnd:
					result = "\n</td>";
					break;
				case HtmlTag.TrEnd:
					result = "\n</tr>";
					break;
				case HtmlTag.TableEnd:
					result = "\n</table>";
					break;
			}
			return result;
		}
		private string BuildTag(HtmlTag tag)
		{
			// Writes the tags with no attributes. It is used for row openings and for every
			// closing tag.
			string result = string.Empty;
			switch(tag)
			{
				case HtmlTag.TableBegin:
					result = "<table border=0 cellspacing=0 cellpadding=0>";
					break;
				case HtmlTag.TrBegin:
					result = "\n<tr>";
					break;
				case HtmlTag.TdBegin:
					result = "\n<td>";
					break;
				case HtmlTag.TdEnd:
					result = "\n</td>";
					break;
				case HtmlTag.TrEnd:
					result = "\n</tr>";
					break;
				case HtmlTag.TableEnd:
					result = "\n</table>";
					break;
			}
			return result;
		}
		public string BuildNullValueUpdates(System.Windows.Forms.CheckedListBox listBox,string tableName)
		{
			// Emits, for every column checked or not, a T-SQL update that replaces NULL with a
			// default and ends with a go batch separator. The listed numeric and bit types get 0,
			// and every other type gets an empty string literal. The test is an exact lowercase
			// comparison, so INT falls to the string branch. Column Age int in table Users gives
			// update Users set Age=ISNULL(Age,0) where Age is null, followed by go.
			string result = string.Empty;
			for(int i = 0;i< listBox.Items.Count;i++)
			{
				ColumnInfo column = (ColumnInfo)(((System.Collections.ArrayList)listBox.DataSource)[i]);
					if(column.Type == "int" || column.Type == "decimal" || column.Type == "float" || column.Type == "numeric" || column.Type == "bigint" || column.Type == "bit")
					{
						result +=  "update " + tableName + " set " + column.Name + "=ISNULL(" + column.Name + ",0) where " + column.Name + " is null\ngo\n";
					}
					else
					{
						result +=  "update " + tableName + " set " + column.Name + "=ISNULL(" + column.Name + ",'') where " + column.Name + " is null\ngo\n";
					}
			}
			return result;
		}
		/// <summary>
		/// Selects the casing rule in FormatName: 属性 gives the capitalized property form, and any
		/// other value gives the m_ field form.
		/// </summary>
		private enum NameStyle
		{
			属性 = 0,
			私有变量 = 1,
		}
		/// <summary>
		/// Lists the tags BuildTag can write. Every overload handles all six.
		/// </summary>
		private enum HtmlTag
		{
			TableBegin = 0,
			TrBegin = 1,
			TdBegin = 2,
			TrEnd = 3,
			TdEnd = 4,
			TableEnd = 5,
		}
	} 
} 
