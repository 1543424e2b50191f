/*
 * A client for a SOAP web service whose endpoint and proxy are set from the local settings file
 * when an instance is constructed. The constructor creates a default settings file beside the
 * executable if none exists, reads the service host and the proxy options through AppConfig, and
 * then picks the system proxy, a custom proxy or neither. Each remote operation comes as a
 * blocking call plus a Begin/End pair for asynchronous use. The base class sends them under the
 * operation name with a positional argument array, and the first result element is cast to the
 * declared type.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using App.Core;

namespace App.UpdateService
{

	/// <remarks/>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="CodePlusSoap", Namespace="http://www.codeshare.example/services/")]
	public class CodePlusService : System.Web.Services.Protocols.SoapHttpClientProtocol {

		/// <remarks/>
		public CodePlusService() {

			// These defaults survive only if a read below throws; GetConfigValue returns an empty
			// string for a missing key, so a missing entry overwrites them with empty text or
			// false.
			string internetWebServiceUri= "www.codeshare.example";
			string proxy=string.Empty;
			int port=80;
			bool enableProxy=false;
			bool sameAsIEProxy=true;

			// Writing the default file first means that on a first run the reads below find
			// entries instead of empty strings.
			if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath+"\\CodePlus.exe.config"))
			{
				AppConfig.WriteDefaultConfig() ;
			}

			try
			{
				internetWebServiceUri=AppConfig.GetConfigValue("InternetServicesUri");		
				proxy=AppConfig.GetConfigValue("Proxy");
			
				string sPort=AppConfig.GetConfigValue("ProxyPort");
				// int.TryParse sets port to 0 when the text is empty or not a number, so a missing
				// or bad ProxyPort entry gives 0 rather than the initial 80.
				int.TryParse(sPort,out port);
			
				// The string comparison is ordinal and case-sensitive, so only the exact lowercase
				// text true enables the custom proxy; True or TRUE leave it off.
				enableProxy=AppConfig.GetConfigValue("EnableCustomProxy") =="true"?true:false;
		
				// A missing SameAsInternetSettings entry reads as empty and therefore turns the
				// system-proxy option off, even though the local default above is true.
				sameAsIEProxy=AppConfig.GetConfigValue("SameAsInternetSettings") =="true"?true:false;
			}
			catch
			{
			}

			// The configured value goes between the http scheme and the fixed service path, so it
			// must be a bare host name, optionally with a port, and not a full URL.
			this.Url = "http://" + internetWebServiceUri + "/services/codeplus.asmx";

			// The system proxy option takes precedence, and the custom proxy is considered only
			// when it is off; with both off no proxy is assigned here.
			if(sameAsIEProxy)
			{
				AppConfig.ProxyInfo myProxy=AppConfig.ReadSystemProxy();			

				// When the user's settings have no manual proxy enabled, Proxy is left untouched
				// and the base class keeps whatever it already uses.
				if(myProxy.IsEnabled)
				{
					this.Proxy=new System.Net.WebProxy(myProxy.Host ,myProxy.Port); 
				}
			}
			else
			{
				if(enableProxy)
				{

				
					// Host and port come straight from the Proxy and ProxyPort entries, with port
					// 0 when the stored port text did not parse.
					this.Proxy=new System.Net.WebProxy(proxy ,port); 
			} }

		}
/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/CheckUserExist", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public bool CheckUserExist(string username) {
			// Invoke looks up this method's SOAP description by the name given, so the name must
			// match the method and the array must follow the parameter order of its signature.
			object[] results = this.Invoke("CheckUserExist", new object[] {
																			  username});
			// The first element of the results array holds the deserialized return value; any
			// further elements would be out or ref values, and this method declares none.
			return ((bool)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginCheckUserExist(string username, System.AsyncCallback callback, object asyncState) {
			// Returns immediately without waiting for the reply; the IAsyncResult must later be
			// passed to EndCheckUserExist to get the answer.
			return this.BeginInvoke("CheckUserExist", new object[] {
																	   username}, callback, asyncState);
		}

		/// <remarks/>
		public bool EndCheckUserExist(System.IAsyncResult asyncResult) {
			// EndInvoke waits for the call to complete and rethrows any SOAP fault or transport
			// error at this point rather than in the Begin call.
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/CreateNewUser", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public bool CreateNewUser(string username, string pwd, string name, string phone, string address, string email, string remark) {
			// Seven strings are sent by position, so reordering the array, or the parameters of
			// the signature, silently sends values under the wrong names.
			object[] results = this.Invoke("CreateNewUser", new object[] {
																			 username,
																			 pwd,
																			 name,
																			 phone,
																			 address,
																			 email,
																			 remark});
			return ((bool)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginCreateNewUser(string username, string pwd, string name, string phone, string address, string email, string remark, System.AsyncCallback callback, object asyncState) {
			// The array order here must match the synchronous CreateNewUser, whose description is
			// found by that name.
			return this.BeginInvoke("CreateNewUser", new object[] {
																	  username,
																	  pwd,
																	  name,
																	  phone,
																	  address,
																	  email,
																	  remark}, callback, asyncState);
		}

		/// <remarks/>
		public bool EndCreateNewUser(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/CheckIn", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public bool CheckIn(string UserName, string Pwd, string MACID) {
			// Each of the three values is sent as given, with no hashing or encryption in this
			// method.
			object[] results = this.Invoke("CheckIn", new object[] {
																	   UserName,
																	   Pwd,
																	   MACID});
			return ((bool)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginCheckIn(string UserName, string Pwd, string MACID, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CheckIn", new object[] {
																UserName,
																Pwd,
																MACID}, callback, asyncState);
		}

		/// <remarks/>
		public bool EndCheckIn(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/ShareCode", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public bool ShareCode(string CatalogCode, string CodeId, string Title, string Lang, string Condition, string OS, string KeyWords, string Info, string Code, string Appraisal, byte Type, string userName, string pwd, string r) {
			// Fourteen positional values are sent, with Type as a byte in the eleventh slot, so
			// changing the order or the type of any parameter changes what the service receives.
			object[] results = this.Invoke("ShareCode", new object[] {
																		 CatalogCode,
																		 CodeId,
																		 Title,
																		 Lang,
																		 Condition,
																		 OS,
																		 KeyWords,
																		 Info,
																		 Code,
																		 Appraisal,
																		 Type,
																		 userName,
																		 pwd,
																		 r});
			return ((bool)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginShareCode(string CatalogCode, string CodeId, string Title, string Lang, string Condition, string OS, string KeyWords, string Info, string Code, string Appraisal, byte Type, string userName, string pwd, string r, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ShareCode", new object[] {
																	  CatalogCode,
																	  CodeId,
																	  Title,
																	  Lang,
																	  Condition,
																	  OS,
																	  KeyWords,
																	  Info,
																	  Code,
																	  Appraisal,
																	  Type,
																	  userName,
																	  pwd,
																	  r}, callback, asyncState);
		}

		/// <remarks/>
		public bool EndShareCode(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/GetLastVersion", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public string GetLastVersion() {
			// The operation takes no parameters, so an empty array is sent.
			object[] results = this.Invoke("GetLastVersion", new object[0]);
			// The reply is returned as raw text; callers parse it, and the update dialog turns it
			// into a System.Version.
			return ((string)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginGetLastVersion(System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetLastVersion", new object[0], callback, asyncState);
		}

		/// <remarks/>
		public string EndGetLastVersion(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/GetCatalogCodeList", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public string GetCatalogCodeList(string keyWord, byte searchType, string CatalogName, string userName, string pwd) {
			// searchType is sent as a byte in the second slot, between the keyword and the catalog
			// name.
			object[] results = this.Invoke("GetCatalogCodeList", new object[] {
																				  keyWord,
																				  searchType,
																				  CatalogName,
																				  userName,
																				  pwd});
			return ((string)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginGetCatalogCodeList(string keyWord, byte searchType, string CatalogName, string userName, string pwd, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetCatalogCodeList", new object[] {
																		   keyWord,
																		   searchType,
																		   CatalogName,
																		   userName,
																		   pwd}, callback, asyncState);
		}

		/// <remarks/>
		public string EndGetCatalogCodeList(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/UpdateCodeState", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public bool UpdateCodeState(int AutoIndex, byte StateID, string username, string userPwd, string userName) {
			// username and userName are separate parameters in the third and fifth slots, and
			// exchanging them changes which value the service gets under each name.
			object[] results = this.Invoke("UpdateCodeState", new object[] {
																			   AutoIndex,
																			   StateID,
																			   username,
																			   userPwd,
																			   userName});
			return ((bool)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginUpdateCodeState(int AutoIndex, byte StateID, string username, string userPwd, string userName, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("UpdateCodeState", new object[] {
																		AutoIndex,
																		StateID,
																		username,
																		userPwd,
																		userName}, callback, asyncState);
		}

		/// <remarks/>
		public bool EndUpdateCodeState(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/DeleteCode", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public bool DeleteCode(int AutoIndex, string username, string userPwd, string userName) {
			// The integer index goes first, followed by the three strings in the order of the
			// signature.
			object[] results = this.Invoke("DeleteCode", new object[] {
																		  AutoIndex,
																		  username,
																		  userPwd,
																		  userName});
			return ((bool)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginDeleteCode(int AutoIndex, string username, string userPwd, string userName, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("DeleteCode", new object[] {
																   AutoIndex,
																   username,
																   userPwd,
																   userName}, callback, asyncState);
		}

		/// <remarks/>
		public bool EndDeleteCode(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.codeshare.example/services/GetCodeCatalog", RequestNamespace="http://www.codeshare.example/services/", ResponseNamespace="http://www.codeshare.example/services/")]
		public string GetCodeCatalog(string CatalogName, string userName, string pwd) {
			// Returns the service's string reply unparsed.
			object[] results = this.Invoke("GetCodeCatalog", new object[] {
																			  CatalogName,
																			  userName,
																			  pwd});
			return ((string)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginGetCodeCatalog(string CatalogName, string userName, string pwd, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetCodeCatalog", new object[] {
																	   CatalogName,
																	   userName,
																	   pwd}, callback, asyncState);
		}

		/// <remarks/>
		public string EndGetCodeCatalog(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			// Blocks until the asynchronous GetCodeCatalog completes, then returns its string or
			// rethrows its error.
			return ((string)(results[0]));
		}
	}
}
