/*
 * Holds one column's schema as read from the SQL Server catalog: name, type name, byte length,
 * precision, scale, nullability, default text and a display name. SchemaReader.GetColumns creates
 * and fills one per catalog row, and every property is a plain get/set over its backing field with
 * no checks.
 */
using System;

namespace App.Core
{
	/// <summary>
	/// 字段信息
	/// </summary>
	public class ColumnInfo
	{
		public ColumnInfo()
		{
		}

        /// <summary>
        /// 用于显示的字段名
        /// </summary>
        private string _CHName;
        /// <summary>
        /// 用于显示的字段名
        /// </summary>
        public string CHName
        {
            // Filled from the column's sysproperties value for tables, or by following a view
            // column back to its base table; empty when nothing is found.
            get { return _CHName; }
            set { _CHName = value; }
        }


        //列默认值
        private string _DefaultValue;
        public string DefaultValue
        {
            // Holds the syscomments text of the column's default constraint as returned by the
            // catalog query, or an empty string when the column has none.
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }

        //列精度
        private int _Xprec;
        //列小数位数
        private int _Xscale;
        //列精度
        public int Xprec
        {
            // Copied from syscolumns.xprec; the value is kept exactly as the catalog reports it.
            get { return _Xprec ;}
            set { _Xprec =value;}
        }
        
        //列小数位数
        public int Xscale
        {
            get { return _Xscale ;}
            set { _Xscale =value;}
        }

        //是否允许空
        private bool _IsNullAble;
        public bool IsNullAble
        {
            // True only when syscolumns.isnullable parses to 1.
            get{return _IsNullAble ;}
            set{_IsNullAble =value;}
        }

        //列名称
        private string _Name;
        //列类型
        private string _Type;
        //列宽度
        private int _Length;
        /// <summary>
        /// 列名称
        /// </summary>
		public string Name
		{
			get{return _Name ;}
            set{_Name =value ;}
		}
        /// <summary>
        /// 列类型
        /// </summary>
		public string Type
		{
			get{return _Type ;}
            set{_Type =value ;}
		}
        /// <summary>
        /// 列宽度
        /// </summary>
		public int Length
		{
			// Copied from syscolumns.length, which is the storage length in bytes.
			get{return _Length ;}
            set{_Length =value ;}
		}


	}
}
