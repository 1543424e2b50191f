/*
 * Carries one published information record between layers as a plain data object: an id, a
 * language, OS, date, title, keywords, condition, content, notes, publisher, review text, category
 * and grade. Every property reads and writes its backing field directly, with no validation,
 * conversion or defaults beyond those of the language.
 */
using System;

namespace App.Core
{
	/// <summary>
	/// 信息内容
	/// </summary>
	public class ArticleInfo
	{
		/// <summary>
		/// A new instance has every string property null and both Type and Estimate at 0 until they
		/// are assigned.
		/// </summary>
		public ArticleInfo()
		{
		}
		//信息ID
        private string _Id;
        //信息类型
        private string _Lang;
        //下载性质
        private string _OS;
        //发布日期
        private string _Datetime;
        //标题
        private string _Title;
        //关键词
        private string _KeyWords;
        //情况条件
        private string _Condition;
        //内容
        private string _Content;
        //备注
        private string _Info;
        //发布人
        private string _UserName;
        //审核评价
        private string _Appraisal;
        //信息类别
        private int _Type;
        //等级
        private int _Estimate ;
        
        
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public string Lang
        {
            get { return _Lang; }
            set { _Lang = value; }
        }
        /// <summary>
        /// The date is stored as a string, so no format or range is checked and any parsing is up
        /// to the caller.
        /// </summary>
        public string Datetime
        {
            get { return _Datetime ;}
            set { _Datetime =value ;}
        }
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        /// <summary>
        /// Id is also kept as a string rather than a number, so it is neither parsed nor
        /// range-checked.
        /// </summary>
        public string Condition
        {
            get { return _Condition; }
            set { _Condition = value; }
        }
        public string Appraisal
        {
            get { return _Appraisal; }
            set { _Appraisal = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        /// <summary>
        /// Category number as an int; 0 is also the value of an unassigned instance, so callers
        /// cannot tell the two apart.
        /// </summary>
        public int Type
        {
            get { return _Type ;}
            set { _Type =value ;}
        }
        /// <summary>
        /// Grade as an int, with the same 0 default as Type when never set.
        /// </summary>
        public int Estimate
        {
            get { return _Estimate ;}
            set { _Estimate =value ;}
        }
        public string OS
        {
            get { return _OS; }
            set { _OS = value; }
        }
        /// <summary>
        /// Content, KeyWords and Info hold whatever text is assigned, including null, without any
        /// trimming or length limit.
        /// </summary>
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
        public string KeyWords
        {
            get { return _KeyWords; }
            set { _KeyWords = value; }
        }
        public string Info
        {
            get { return _Info; }
            set { _Info = value; }
        }

	}
}
