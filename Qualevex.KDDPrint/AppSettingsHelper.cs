using System;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 对应用程序进行配置文件处理，读写配置文件上的设置
	/// </summary>
	public class AppSettingsHelper
	{
        public static string docName = string.Empty;
		
        /// <summary>
        /// Shared static field, overwritten by every call, so concurrent calls can see each other's
        /// node.
        /// </summary>
        static XmlNode node = null;


		/// <summary>
		/// 设置节点信息。
		/// </summary>
		public static bool SetValue(string key, string value, ConfigFileType cfgType)
		{
			XmlDocument doc = new  XmlDocument();
			loadConfigDoc(doc,cfgType);
			
            // retrieve appSettings node
            node = doc.SelectSingleNode("//appSettings");
            
			if (node == null)
            {
                throw new InvalidOperationException("appSettings section not found");
            }

            try
            {
				// Only the add entries directly under appSettings are searched. A key containing
				// a single quote breaks the query and lands in the catch.
				XmlElement elem = (XmlElement)node.SelectSingleNode("add[@key='" + key + "']");
				if (elem != null)
				{
					// if element found then you modify its attribute
					elem.SetAttribute("value", value);
				}
				else
				{
					// if element was not found then create a new element
					XmlElement child = doc.CreateElement("add");
					child.SetAttribute("key", key);
					child.SetAttribute("value", value);
					node.AppendChild(child);
				}
				saveConfigDoc(doc,docName);
                
                return true;
            }
            catch
            {
                return false;
            }
		}


		/// <summary>
		/// 获取节点信息。
		/// </summary>
		public static string GetValue(string key, ConfigFileType cfgType)
		{
			XmlDocument doc = new  XmlDocument();
			loadConfigDoc(doc, cfgType);

			// retrieve appSettings node
			node = doc.SelectSingleNode("//appSettings");
			if (node == null)
				throw new InvalidOperationException("appSettings section not found");

			XmlElement elem = (XmlElement)node.SelectSingleNode("add[@key='" + key + "']");
			if (elem != null)
				return elem.GetAttribute("value");
			else	// no matched element
				throw new ArgumentException(string.Format("key '{0}' not found", key));
		}


		/// <summary>
		/// 保存配置文件。
		/// </summary>
		private static void saveConfigDoc(XmlDocument cfgDoc, string cfgDocPath)
		{
			try
			{
				// A null encoding writes UTF-8 with no encoding attribute added to the
				// declaration.
				XmlTextWriter w = new XmlTextWriter(cfgDocPath, null);
				w.Formatting = Formatting.Indented;
				cfgDoc.WriteTo(w);
				w.Flush();
				w.Close();
			}
			catch
			{
				// Rethrows unchanged; callers that catch map any write failure to false.
				throw;
			}
		}


		/// <summary>
		/// 删除节点信息。
		/// </summary>
		public static bool RemoveElement(string elementKey, ConfigFileType cfgType)
		{
			try
			{
				XmlDocument doc = new  XmlDocument();
				loadConfigDoc(doc, cfgType);

				node = doc.SelectSingleNode("//appSettings");
				if (node == null)
					throw new InvalidOperationException("appSettings section not found");

				XmlElement elem = (XmlElement)node.SelectSingleNode("add[@key='" + elementKey + "']");
				// If no element matches, elem is null and RemoveChild throws, which the catch
				// turns into false.
				node.RemoveChild(elem);

				saveConfigDoc(doc,docName);

				return true;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// 修改节点信息。
		/// </summary>
		public static bool ModifyElement(string elementKey, ConfigFileType cfgType)
		{
			try
			{
				XmlDocument doc = new  XmlDocument();
				loadConfigDoc(doc, cfgType);

				node = doc.SelectSingleNode("//appSettings");
				if (node == null)
					throw new InvalidOperationException("appSettings section not found");

				XmlElement elem = (XmlElement)node.SelectSingleNode("add[@key='" + elementKey + "']");
				// Despite the method name, this removes the matching entry exactly like
				// RemoveElement.
				node.RemoveChild(elem);

				saveConfigDoc(doc,docName);
				return true;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// 加载配置文件。
		/// </summary>
		private static XmlDocument loadConfigDoc(XmlDocument cfgDoc, ConfigFileType cfgType)
		{
				// The running program's own config file (Qualevex.KDDPrint.exe.config beside
				// it), wherever it was started from; docName is also what saveConfigDoc writes
				// to, so a load must run before every save.
				docName= AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
				// With no resolver set, external DTDs and entities are not fetched while loading.
				cfgDoc.XmlResolver = null;
				cfgDoc.Load(docName);
			return cfgDoc;
		}

	}
}
