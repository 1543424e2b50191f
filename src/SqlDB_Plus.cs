/*
 * Reads SQL Server catalog metadata (databases, tables, views, procedures, columns) and runs
 * ad-hoc SQL, using a new SqlHelper for each call. The list methods return an open SqlDataReader
 * whose connection closes when the caller closes it. GetColumns queries syscolumns with systypes,
 * syscomments and sysproperties, and builds a ColumnInfo list. For a view it finds each column's
 * display name by fetching the view text through sp_helptext, pulling the owner.table.column
 * reference out of its SELECT list, and repeating the lookup through nested views until it reaches
 * a base table's sysproperties entry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace App.Core
{
	/// <summary>
	/// 读取数据库结构信息
	/// </summary>
	public class SchemaReader
	{

        /// <summary>
        /// 获取数据库服务器上的数据库
        /// </summary>
		public System.Data.SqlClient.SqlDataReader GetDatabases()
		{
			// The helper keeps its default database "master" for this catalog-wide procedure.
			SqlHelper helper = new SqlHelper();
			SqlDataReader reader =null;
			helper.ExecuteProcedureReader("sp_databases",out reader);
			return reader;
		}

        /// <summary>
        /// 获取指定数据库上的数据表
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
		public System.Data.SqlClient.SqlDataReader GetTables(string databaseName)
		{
			SqlHelper helper = new SqlHelper();
			helper.DatabaseName = databaseName;
			SqlDataReader reader =null;
			// Returns user tables (xtype 'u') sorted by name, leaving out dtproperties; the caller
			// must close the reader to release the connection.
			helper.ExecuteQueryReader("SELECT name FROM sysobjects where xtype='u' and name<>'dtproperties' order by name",out reader);
			return reader;
		}

        /// <summary>
        /// 获取指定数据库上的视图
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
		public System.Data.SqlClient.SqlDataReader GetViews(string databaseName)
		{
			SqlHelper helper = new SqlHelper();
			helper.DatabaseName = databaseName;
			SqlDataReader reader =null;
			// Returns views (xtype 'v') whose category is 0, sorted by name.
			helper.ExecuteQueryReader("SELECT name FROM sysobjects where xtype='v' and category=0 order by name",out reader);
			return reader;
		}

        /// <summary>
        /// 获取指定数据库上的存储过程
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        public System.Data.SqlClient.SqlDataReader GetProcedures(string databaseName)
        {
            SqlHelper helper = new SqlHelper();
            helper.DatabaseName = databaseName;
            SqlDataReader reader = null;
            // Same pattern for procedures (xtype 'p') with category 0.
            helper.ExecuteQueryReader("SELECT name FROM sysobjects where xtype='p' and category=0 order by name", out reader);
            return reader;
        }

        /// <summary>
        /// 获取指定数据库下的指定表的生成信息
        /// </summary>
        /// <param name="databaseName">数据库名</param>
        /// <param name="tableName">表名称</param>
		public ArrayList GetColumns(string databaseName,string tableName)
		{
			SqlHelper helper = new SqlHelper();
			helper.DatabaseName = databaseName;
			SqlDataReader reader =null;
			// Opens a separate connection first to decide which query and which display-name path
			// to use.
			bool isView = this.IsView(databaseName,tableName);
			string strCommand = String.Empty;
			if(!isView)
			{
                // Table query: one row per column in colid order, with the default text from
                // syscomments and the description from sysproperties, both left-joined so they can
                // be null.
                strCommand="SELECT syscolumns.id,syscolumns.name, systypes.name AS type, syscolumns.length,syscolumns.isnullable,syscolumns.xprec,syscolumns.xscale,syscomments.text,sysproperties.value,0 as isView,0 as depid FROM syscolumns INNER JOIN systypes ON syscolumns.xusertype = systypes.xusertype left join syscomments on syscolumns.cdefault=syscomments.id left join sysproperties on syscolumns.id=sysproperties.id and syscolumns.colid=sysproperties.smallid  WHERE syscolumns.id = OBJECT_ID('"+EscapeLiteral(tableName)+"') and syscolumns.name<>'dtproperties' ORDER BY syscolumns.colid";
			}
			else
			{
                // The view query joins sysdepends, so a column that depends on several base
                // columns can appear on more than one row; the loop below keeps only the first.
                strCommand = "SELECT dbo.syscolumns.id, dbo.syscolumns.colid, dbo.syscolumns.name, dbo.systypes.name AS type, dbo.syscolumns.length, dbo.syscolumns.isnullable, dbo.syscolumns.xprec, dbo.syscolumns.xscale, dbo.syscomments.text, dbo.sysproperties.[value],objectproperty(dbo.sysdepends.depid, 'IsView') as isView,dbo.sysdepends.depid FROM dbo.syscolumns col INNER JOIN dbo.sysdepends ON col.id = dbo.sysdepends.depid AND col.colid = dbo.sysdepends.depnumber RIGHT OUTER JOIN dbo.syscolumns ON col.name = dbo.syscolumns.name AND dbo.sysdepends.id = dbo.syscolumns.id INNER JOIN dbo.systypes ON dbo.syscolumns.xusertype = dbo.systypes.xusertype LEFT OUTER JOIN dbo.syscomments ON dbo.syscolumns.cdefault = dbo.syscomments.id LEFT OUTER JOIN dbo.sysproperties ON col.id = dbo.sysproperties.id AND col.colid = dbo.sysproperties.smallid WHERE (dbo.syscolumns.id = OBJECT_ID('"+EscapeLiteral(tableName)+"')) AND (dbo.syscolumns.name <> 'dtproperties') ORDER BY dbo.syscolumns.colid";
				
			}
            helper.ExecuteQueryReader(strCommand, out reader); 
			ArrayList ret = new ArrayList();
			string columnarr = string.Empty;
			while(reader.Read())
			{
                // For views, a name already recorded in columnarr is skipped; tables never skip.
                if (isView && IsColumnRepeat(columnarr, reader["name"].ToString()))
                {
                }
                else
                {
                    ColumnInfo col = new ColumnInfo();
                    col.Name = reader["name"].ToString();
                    col.Type = reader["type"].ToString();
                    // The length, isnullable, xprec and xscale columns are parsed through their
                    // string form with int.Parse.
                    col.Length = int.Parse(reader["length"].ToString());
                    col.IsNullAble = int.Parse(reader["isnullable"].ToString()) == 1 ? true : false;
                    col.Xprec = int.Parse(reader["xprec"].ToString());
                    col.Xscale = int.Parse(reader["xscale"].ToString());
                    col.DefaultValue = reader["text"].ToString();
                    if (isView)  //如果为视图
                    {
                        // Each view column causes its own sp_helptext call and more lookups, so
                        // wide views cost many round trips.
                        col.CHName = GetViewColumnCHName(databaseName, tableName, col.Name);
                    }
                    else
                    {
                        col.CHName = reader["value"].ToString();
                    }
                    // The name list is "."-joined; after columns id and name it is ".id.name".
                    columnarr = columnarr + "." + reader["name"].ToString();
                    ret.Add(col);
                }
			}

			reader.Close();
			reader = null;
			helper.CloseConnection();
			// The reader was opened with CloseConnection, so closing it already closed the
			// connection; Dispose then drops the SqlConnection object.
			helper.Dispose();

            // More than 100 columns makes the method return null instead of a list, so callers
            // must handle null.
            if (ret.Count > 100)
            {
                ret.Clear();
                return null;
            }
			return ret;
		}

        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the name can sit inside a T-SQL string literal, for
            // example O'Brien becomes O''Brien; null becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        private bool IsColumnRepeat(string colstr, string colname)
        {

            bool ret = false;
            // Splitting ".id.name" yields "", "id" and "name", and the empty first entry never
            // equals a real name.
            string[] columns = colstr.Split('.');
            foreach (string col in columns)
            {
                // The match ignores case and surrounding spaces, so "ID " counts as a repeat of
                // "id".
                if (col.ToLower().Trim() == colname.ToLower().Trim()) { ret = true; }
            }

            return ret;
        }

        /// <summary>
        /// 判断某一对象是否为视图
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="objectName">对象名称</param>
        private bool IsView(string databaseName, string objectName)
        {
            SqlHelper helper = new SqlHelper();
            helper.DatabaseName = databaseName;

            SqlDataReader reader = null;

            // Looks the object up by name alone in the target database's sysobjects.
            string strCommand = "select xtype from sysobjects where name = '" + EscapeLiteral(objectName) + "'";
            helper.ExecuteQueryReader(strCommand, out reader);


            bool ret = false;

            // Only the first row is checked; with no row the object is treated as not a view.
            if (reader.Read())
            {
                ret = reader["xtype"].ToString().ToLower().Trim() == "v" ? true : false;
            }

            reader.Close();
            reader = null;
            helper.CloseConnection();
            helper.Dispose();

            return ret;


        }

        /// <summary>
        /// 查找视图里字段的所属表，若有返回表名，若无返回string.empty;
        /// </summary>
        private string GetViewColumnCHName(string databaseName, string viewName, string viewColumnName)
        {
            string ret = string.Empty;
            string viewSql = GetProcedureText(databaseName, viewName);
            string tableName = string.Empty;
            string columnName = string.Empty;
            // When the view text cannot be parsed for this column, the empty string is returned.
            if (GetTableAndColumn(viewSql, viewColumnName, out tableName, out columnName))
            {
                // Recursion follows a view built on another view until a base table is reached or
                // parsing fails.
                if (IsView(databaseName, tableName))
                {
                    ret = GetViewColumnCHName(databaseName, tableName, columnName);
                }
                else
                {
                    ret = GetTableColumnCHName(databaseName, tableName, columnName);
                }
            }
            return ret;
        }

        private string GetTableColumnCHName(string databaseName, string tableName, string columnName)
        {
            string ret = string.Empty;
            // Matches the column by table object id and exact name, taking its sysproperties value
            // as the display name.
            string strCommand = @"SELECT dbo.sysproperties.[value] FROM dbo.syscolumns INNER JOIN 
			dbo.sysproperties ON dbo.syscolumns.id = dbo.sysproperties.id AND 
			dbo.syscolumns.colid = dbo.sysproperties.smallid where dbo.syscolumns.id = object_id('" + EscapeLiteral(tableName) + @"') and dbo.syscolumns.name = '" + EscapeLiteral(columnName) + @"'";
            SqlHelper helper = new SqlHelper();
            helper.DatabaseName = databaseName;
            SqlDataReader reader = null;
            helper.ExecuteQueryReader(strCommand, out reader);
            // Takes the first matching row; a column without a sysproperties entry yields an empty
            // string.
            if (reader.Read())
            {
                ret = reader["value"].ToString();
            }
            else
            {
                ret = string.Empty;
            }
            reader.Close();
            reader = null;
            helper.CloseConnection();
            helper.Dispose();
            return ret;
        }

        /// <summary>
        /// 获取视图对应的字段的所在表
        /// </summary>
        /// <param name="viewSql">视图对应的SQL</param>
        /// <param name="keyColumn">在视图中的别名</param>
        /// <param name="tableName">对应表的名称</param>
        /// <param name="columnName">对应字段的名称</param>
        /// <returns>若成功返回true ,若失败返回false</returns>
        private bool GetTableAndColumn(string viewSql, string keyColumn, out string tableName, out string columnName)
        {
            // Drops CRLF pairs so that SELECT and FROM can be found in text that spanned several
            // rows.
            viewSql = viewSql.Replace("\r\n", string.Empty);
            //CREATE VIEW [dbo].[testview] WITH ENCRYPTION AS SELECT     dbo.test.tname, dbo.test.unit, dbo.c.uname FROM         dbo.test INNER JOIN          dbo.c ON dbo.test.cid = dbo.c.cid	
            string end = "FROM";
            string start = "SELECT";
            int startIndex = viewSql.IndexOf(start, StringComparison.OrdinalIgnoreCase);
            int endIndex = startIndex == -1 ? -1 : viewSql.IndexOf(end, startIndex, StringComparison.OrdinalIgnoreCase);
            // Keeps the text from the first SELECT up to the first FROM after it; if either is
            // missing, the list is empty and parsing fails below.
            string strCommand = endIndex == -1 ? string.Empty : viewSql.Substring(startIndex, endIndex - startIndex);

            
            //'SELECT dbo.test.tname, dbo.test.unit, dbo.c.uname 
            string[] columns = strCommand.Split(',');
            foreach (string str in columns)
            {
                // Picks the first list item that ends with keyColumn preceded by a dot or
                // whitespace, with optional trailing spaces; the column name is regex-escaped so
                // its characters match literally.
                if (System.Text.RegularExpressions.Regex.IsMatch(str, @"[.\s]" + System.Text.RegularExpressions.Regex.Escape(keyColumn) + @"\s*$")) { strCommand = str; break; }
            }
            string[] parts = strCommand.Split('.');
            // Exactly three dot-separated parts are required; "dbo.c.uname" gives parts dbo, c and
            // uname, so the table is c and the column uname.
            if (parts.Length != 3)
            {
                tableName = string.Empty;
                columnName = string.Empty;
                return false;
            }
            tableName = parts[1];

            if (parts[2].ToUpper().IndexOf(" AS ")!=-1)
            {
                end = " AS ";
                // For "tname AS n", " AS " is found at index 5 and everything from there is
                // removed, leaving "tname".
                columnName = parts[2].Remove(parts[2].ToUpper().IndexOf(end),parts[2].Length-parts[2].ToUpper().IndexOf(end));
            }
            else
            {
                columnName = parts[2].Trim(); 
            }
            return true;
        }

        /// <summary>
        /// 用于Insert Update Delete 等语句
        /// </summary>
        public bool TryExecute(string sql,string databaseName)
        {
            SqlHelper helper = new SqlHelper();
            helper.DatabaseName = databaseName;
            int ret = 0;
            try
            {
                // Any exception leaves ret at 0, so a failed statement reports false.
                ret = helper.ExecuteQuery(sql);
            }
            catch { }
            helper.Dispose();
            // Any non-zero count gives true, including the -1 that ExecuteNonQuery returns for
            // statements without a row count.
            if (ret != 0) { return true; }
            return false;
        }

        /// <summary>
        /// 用于Select语句只是
        /// </summary>
        public void TryQueryReader(string sql, string databaseName,out SqlDataReader sqlDataReader)
        {
            SqlHelper helper = new SqlHelper();
            helper.DatabaseName = databaseName;
            sqlDataReader = null;
            try
            {
                // On failure the exception is dropped and the reader stays null, so callers must
                // check for null; on success, closing the reader closes the connection.
                helper.ExecuteQueryReader(sql, out sqlDataReader);
            }catch {}
        }

        
        /// <summary>
        /// 读取视图或存储过程
        /// </summary>
        public string GetProcedureText(string databaseName, string objectName)
        {
            string ret = string.Empty;
            SqlHelper sql = new SqlHelper();
            SqlParameter [] values={sql.CreateParameter("@objname",SqlDbType.VarChar ,766,objectName)};
            SqlDataReader reader = null;
            sql.DatabaseName = databaseName;
            // sp_helptext returns the object's definition as a series of text rows, which are
            // joined in order into one string.
            sql.ExecuteProcedureReader("sp_helptext", values, out reader);
            while (reader.Read())
            {
                ret = ret + reader["text"].ToString();
            }
            reader.Close();
            reader = null;
            sql.CloseConnection();
            // Returns an empty string when sp_helptext yields no rows.
            sql.Dispose();
            return ret;
		}



	}
}
