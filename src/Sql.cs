/*
 * Wraps a single SqlConnection per instance for running stored procedures and plain T-SQL against
 * one named database. Each execute method first calls OpenConnection, which builds the connection
 * string from a static cached prefix plus DatabaseName, so DatabaseName must be set before the
 * first call. Procedure calls go through BuildDbCommand, which adds a ReturnValue parameter that
 * ExecuteProcedure reads back after closing the connection. Reader methods use
 * CommandBehavior.CloseConnection, so the caller owns the reader and closing it closes the
 * connection. CreateParameter overloads build input or output parameters for those calls.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace App.Core
{
	/// <summary>
	/// 操作SQL数据库
	/// </summary>
	public class SqlHelper:IDisposable
	{
		/// <summary>
		/// Shared by all instances; once the first instance builds the prefix, later instances
		/// reuse it and config changes are not reread.
		/// </summary>
		private static string _connString = String.Empty;
        /// <summary>
        /// 取数据库连接字符串
        /// </summary>
		private string  connString
		{
			get
			{
                // Returns the cached prefix once it is non-empty, so the config lookups below run
                // only until one succeeds.
                if (_connString != string.Empty) { return _connString; }
                

				string linkLocalSQLServer = AppConfig.GetConfigValue("LinkLocalSQLServer");
				
				// Only the exact string "true" selects the local integrated-security server; any
				// other value, including a missing one, takes the remote branch.
				if (linkLocalSQLServer=="true")
				{
					_connString ="server=(local);Integrated Security=SSPI;database=";
				}
				else
				{
					string dbAddress = AppConfig.GetConfigValue("RemoteSQLServerUri");
					// User name and password are each passed through AppConfig.DecryptDes with the
					// first eight characters of AppConfig.HashPassword(address) as the key, so
					// they depend on the configured server address.
					string dbUser = AppConfig.DecryptDes(AppConfig.GetConfigValue("RemoteSQLServerUser"), AppConfig.HashPassword(dbAddress).Substring(0,8));
					string dbPwd = AppConfig.DecryptDes(AppConfig.GetConfigValue("RemoteSQLServerPWD"), AppConfig.HashPassword(dbAddress).Substring(0,8));

					string strConn ="server="+dbAddress; 
					strConn +=";User Id="+dbUser;
					strConn +=";pwd="+dbPwd;
					// The string ends with "database=" so OpenConnection can append DatabaseName
					// directly.
					strConn +=";database=";
					_connString = strConn;
				}
				return _connString;
			}
		}

		private SqlConnection sql;

		//数据库名称
		private string _DatabaseName = "master";
		/// <summary>
		/// 要连接数据库的名称
		/// </summary>
		public string DatabaseName
		{
			get {return _DatabaseName;}
			set {_DatabaseName=value;}
		}


        /// <summary>
        /// 用于对表执行增、删、改的操作
        /// </summary>
        /// <param name="cmdText">stored procedure name or T-SQL command</param>
        /// <returns>返回操作是否成功 (1==成功,!1==失败)</returns>
		public int ExecuteProcedure(string cmdText)
		{
			//prepare command object
			SqlCommand cmd = BuildDbCommand(cmdText,null);
			
			//execute cmd
			cmd.ExecuteNonQuery();
			// The ReturnValue parameter still holds its value after the connection is closed, so
			// it is read after CloseConnection.
			this.CloseConnection();
			//return parameter value
			return (int)cmd.Parameters["ReturnValue"].Value;	

		}


		/// <summary>
		/// 用于对表执行增、删、改的操作(带参数)
		/// </summary>
		/// <param name="cmdText">stored procedure name or T-SQL command</param>
		/// <param name="values">参数值</param>
		/// <returns>返回操作是否成功 (1==成功,!1==失败)</returns>
		public int ExecuteProcedure(string cmdText,params SqlParameter[] values)
		{
			
			//prepare command object
			SqlCommand cmd = BuildDbCommand(cmdText,values);
			
			//execute cmd
			cmd.ExecuteNonQuery();
			this.CloseConnection();
			//return parameter value
			return (int)cmd.Parameters["ReturnValue"].Value;	
		}

		/// <summary>
		/// 查表(用于存储过程)
		/// </summary>
		/// <param name="cmdText">使用存储过程</param>
		/// <param name="reader">返回的查询结果</param>
		public void ExecuteProcedureReader(string cmdText,out SqlDataReader reader)
		{
			//prepare command object
			SqlCommand cmd = BuildDbCommand(cmdText,null);
						
			//execute cmd
			reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

		
		}

		/// <summary>
		/// 查表
		/// </summary>
		/// <param name="strCommand">SQL语句</param>
		/// <param name="values">参数</param>
		/// <param name="reader">返回的查询结果</param>
		public void ExecuteProcedureReader(string strCommand,SqlParameter[] values,out SqlDataReader reader)
		{
			//prepare command object
			SqlCommand cmd = BuildDbCommand(strCommand,values);
						
			//execute cmd
			reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			
		}

        /// <summary>
        /// Unlike the procedure readers, this runs the text as CommandType.Text and adds no
        /// ReturnValue parameter.
        /// </summary>
        public void ExecuteQueryReader(string strCommand, out SqlDataReader reader)
        {
            //数据库操作
            OpenConnection();
            SqlCommand cmd = new SqlCommand(strCommand, sql);
            cmd.CommandType = CommandType.Text;
            reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 直接执行SQL
        /// </summary>
        /// <param name="strCommand">SQL语句</param>
        public int ExecuteQuery(string strCommand)
        {
            OpenConnection();
            SqlCommand cmd = new SqlCommand(strCommand, sql);
            cmd.CommandType = System.Data.CommandType.Text;
            // Returns the affected row count from ExecuteNonQuery and leaves the connection open
            // for a later CloseConnection or Dispose.
            return cmd.ExecuteNonQuery();
        }

		private SqlCommand BuildDbCommand(string cmdText,SqlParameter[] values)
		{	
			OpenConnection();
			SqlCommand cmd = new SqlCommand(cmdText,sql);
			// Always runs cmdText as a stored procedure name, whatever the caller passes.
			cmd.CommandType = CommandType.StoredProcedure;	
			//向存储过程添加变量	
			if(values!=null)
			{
				foreach(SqlParameter p in values)
				{
					// Parameter objects are added as given, so the same SqlParameter instance
					// cannot be passed to two live commands.
					cmd.Parameters.Add(p);
				}
			}
			//记录存储过程的运行情况
			cmd.Parameters.Add(new SqlParameter("ReturnValue",SqlDbType.Int,4,ParameterDirection.ReturnValue,
				false,0,0,string.Empty,DataRowVersion.Default,null));
			// The trailing ReturnValue parameter is what ExecuteProcedure reads back.
			return cmd;
		}

		private void OpenConnection()
		{
            // An open connection is reused; when it is null or Closed, a new SqlConnection is
            // created for the current DatabaseName.
            if (sql == null || sql.State == ConnectionState.Closed)
            {
                sql = new SqlConnection(connString + _DatabaseName);
                sql.Open();
            }
		}

        //关闭数据库连接
        /// <summary>
        /// 关闭数据库连接
        /// </summary>
		public void CloseConnection()
		{
			if (sql != null) { sql.Close(); }			
		}



        /// <summary>
        /// 释放资源
        /// </summary>
		public void Dispose()
		{
            if (sql != null)
            {
                // Nulling the field makes a later OpenConnection create a fresh connection instead
                // of touching the disposed one.
                sql.Dispose(); sql = null;
            }
		}



        //以下为创建SqlParameter(s)
        /// <summary>
        /// 创建参数-输入参数
        /// </summary>
        public SqlParameter CreateParameter(string name, SqlDbType type, int size, object value)
        {
            return CreateParameter(name, type, size, ParameterDirection.Input, value);

        }
        /// <summary>
        /// 创建参数-输出参数
        /// </summary>
        public SqlParameter CreateParameter(string name, SqlDbType type, int size)
        {
            return CreateParameter(name, type, size, ParameterDirection.Output, null);
        }
        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="type">参数类型</param>
        /// <param name="size">长度</param>
        /// <param name="direction">值方向</param>
        /// <param name="value">值</param>
        public SqlParameter CreateParameter(string name, SqlDbType type, int size, ParameterDirection direction, object value)
        {
            System.Data.SqlClient.SqlParameter ret;

            // A size of 0 or less uses the constructor without a size, for fixed-length types such
            // as int.
            if (size > 0)
                ret = new System.Data.SqlClient.SqlParameter(name, type, size);
            else
                ret = new System.Data.SqlClient.SqlParameter(name, type);

            ret.Direction = direction;

            // For an output parameter with a null value, Value is left unset; every other
            // combination assigns value, null included.
            if (!(direction == ParameterDirection.Output && value == null))
                ret.Value = value;

            return ret;
        }
	}
}
