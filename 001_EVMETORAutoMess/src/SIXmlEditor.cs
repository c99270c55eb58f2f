/*
 * Reads and writes key/value settings in XML shaped as a Config root, group elements, then add
 * elements with key and value attributes. Two shared instances wrap App.cfg and Product.cfg in the
 * startup folder; each loads its file once and keeps the document in memory, so group edits reach
 * disk only through SaveConfig, while SetKey saves after every change. The static SetXmlNode and
 * GetXmlNode helpers instead load the given path on each call and keep nothing. A missing file
 * starts as an empty Config root.
 */
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace EVMETOR.AutoMess
{
    public class SIXmlEditor
    {
        /// <summary>
        /// Both instances are built during type initialization; a file that exists but is not valid
        /// XML makes Load throw there, surfacing as a TypeInitializationException on first use of
        /// the class.
        /// </summary>
        private static readonly SIXmlEditor _appInstance = new SIXmlEditor("App.cfg");
        private static readonly SIXmlEditor _productInstance = new SIXmlEditor("Product.cfg");

        /// <summary>
        /// 应用架构的参数设置
        /// </summary>
        public static SIXmlEditor App
        {
            get { return _appInstance; }
        }

        /// <summary>
        /// 产品定制功能参数
        /// </summary>
        public static SIXmlEditor Product
        {
            get { return _productInstance; }
        }

        private string _filepath = string.Empty;
        private XmlDocument _xmlDoc = new XmlDocument();
        /// <summary>
        /// _baseNode is the Config root found after loading; _currentGoupNode is only a scratch
        /// reference set by SetCurGroup just before SetKey appends to it.
        /// </summary>
        private XmlNode _baseNode;
        private XmlNode _currentGoupNode;


        /// <summary>
        /// Finds the group directly under Config, creating and attaching it when absent, so the
        /// following append always has a parent.
        /// </summary>
        private void SetCurGroup(string gourpName)
        {
            _currentGoupNode = _xmlDoc.SelectSingleNode("Config/" + gourpName);
            if (_currentGoupNode == null)
            {
                _currentGoupNode = _xmlDoc.CreateElement(gourpName);
                _baseNode.AppendChild(_currentGoupNode);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="xmlName">配置文件路径</param>
        public SIXmlEditor(string xmlName)
        {

            // The file name is joined to Application.StartupPath, not to the working directory.
            _filepath = Application.StartupPath + "/" + xmlName;
            InitXml();
        }

        /// <summary>
        /// 初始化XML文件
        /// </summary>
        public void InitXml()
        {
            // A null XmlResolver stops Load from resolving external entities or DTDs.
            _xmlDoc.XmlResolver = null;
            if (File.Exists(_filepath))
            {
                _xmlDoc.Load(_filepath);
            }
            else
            {
                _xmlDoc.AppendChild(_xmlDoc.CreateElement("Config"));
            }

            // If the loaded root is not named Config this is null, and methods that append to
            // _baseNode throw, which their catch blocks turn into false.
            _baseNode = _xmlDoc.SelectSingleNode("Config");
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        public bool SaveConfig()
        {
            try
            {
                _xmlDoc.Save(_filepath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 增加组节
        /// </summary>
        public bool AddGroupNode(string grounpKey)
        {
            try
            {
                // This lookup uses "//Config/" where the others use "Config/"; the new group
                // exists only in memory until SaveConfig.
                XmlNode node = _xmlDoc.SelectSingleNode("//Config/" + grounpKey);
                if (node == null)
                {
                    node = _xmlDoc.CreateElement(grounpKey);
                    _baseNode.AppendChild(node);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除指定的组节值
        /// </summary>
        public bool DelGroupNode(string grounpName)
        {
            try
            {
                // The "//" search matches the first element of this name anywhere in the document;
                // if it is not a direct child of Config, RemoveChild throws and the method returns
                // false. Nothing is saved here.
                XmlElement delNode = (XmlElement)_baseNode.SelectSingleNode("//" + grounpName);
                if (delNode != null)
                {
                    _baseNode.RemoveChild(delNode);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除所有的分组节
        /// </summary>
        /// <returns>操作成功与否</returns>
        public bool DelAllGroupNode()
        {
            try
            {
                // RemoveAll drops every group and any attributes on Config, in memory only.
                _baseNode.RemoveAll();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在指定的组中获取指定的Key值
        /// </summary>
        /// <param name="grounp">组名</param>
        /// <param name="key">Key</param>
        /// <returns>没有获取的时候，返回空字符</returns>
        public string GetKey(string grounp, string key)
        {
            return GetKey(grounp, key, string.Empty);
        }

        /// <summary>
        /// 在指定的组中获取指定的Key值
        /// </summary>
        /// <param name="grounp">组名</param>
        /// <param name="key">Key</param>
        /// <param name="defaultValue">获取值失败时，返回一个默认值</param>
        public string GetKey(string grounp, string key, string defaultValue)
        {
            try
            {
                // The key is spliced into the XPath inside single quotes, so a key containing an
                // apostrophe makes the query invalid; the exception is caught and defaultValue
                // returned. Example: group "Sms", key "port" selects Config/Sms/add[@key='port'].
                XmlElement node = (XmlElement)_xmlDoc.SelectSingleNode("Config/" + grounp + "/add[@key='" + key + "']");
                if (node != null)
                {
                    return node.GetAttribute("value");
                }
                else
                    return defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }



        /// <summary>
        /// 向指定的组节中设置值
        /// </summary>
        /// <param name="grounp">组节名称</param>
        /// <param name="key">Key值</param>
        /// <param name="keyValue">值</param>
        public bool SetKey(string grounp, string key, string keyValue)
        {
            try
            {
                XmlElement node = (XmlElement)_xmlDoc.SelectSingleNode("Config/" + grounp + "/add[@key='" + key + "']");
                // An existing entry is updated in place; otherwise a new add element goes under
                // the group, which SetCurGroup creates if needed.
                if (node != null)
                {
                    node.SetAttribute("value", keyValue);
                }
                else
                {
                    node = _xmlDoc.CreateElement("add");
                    node.SetAttribute("key", key);
                    node.SetAttribute("value", keyValue);
                    SetCurGroup(grounp);
                    _currentGoupNode.AppendChild(node);
                }
                // The file is written on every successful set; SaveConfig's result is not checked,
                // so true reflects the in-memory change.
                SaveConfig();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 向xml中的元素设置元素值
        /// </summary>
        /// <param name="path">xml文件路径</param>
        /// <param name="grounp">元素名称</param>
        /// <param name="key">元素下的元素</param>
        /// <param name="keyValue">值</param>
        public static void SetXmlNode(string path, string grounp, string key, string keyValue)
        {
            // Unlike the instance methods, nothing here catches exceptions: load, XPath or save
            // failures reach the caller.
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;

            if (File.Exists(path))
            {
                xd.Load(path);
            }
            else
            {
                xd.AppendChild(xd.CreateElement("Config"));
            }

            XmlNode baseNode = xd.SelectSingleNode("Config");

            // The group is looked up relative to Config and created when missing, as SetCurGroup
            // does.
            XmlNode CurGroupNode = baseNode.SelectSingleNode(grounp);

            if (CurGroupNode == null)
            {
                CurGroupNode = xd.CreateElement(grounp);
                baseNode.AppendChild(CurGroupNode);
            }

            XmlElement node = (XmlElement)CurGroupNode.SelectSingleNode("add[@key='" + key + "']");

            if (node != null)
            {
                node.SetAttribute("value", keyValue);
            }
            else
            {
                node = xd.CreateElement("add");
                node.SetAttribute("key", key);
                node.SetAttribute("value", keyValue);
                CurGroupNode.AppendChild(node);
            }

            // Saving creates the file if it did not exist, with Config as its root.
            xd.Save(path);
        }

        /// <summary>
        /// 获取xml中的元素值
        /// </summary>
        /// <param name="path">xml路径</param>
        /// <param name="grounp">元素名称</param>
        /// <param name="key">下一级元素</param>
        public static string GetXmlNode(string path, string grounp, string key)
        {
            return GetXmlNode(path, grounp, key, string.Empty);
        }

        /// <summary>
        /// 获取xml的元素中的节点元素
        /// </summary>
        /// <param name="path">xml路径</param>
        /// <param name="grounp">元素名称</param>
        /// <param name="key">节点中的值</param>
        /// <param name="defaultValue">节点值</param>
        public static string GetXmlNode(string path, string grounp, string key, string defaultValue)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;

            if (File.Exists(path))
            {
                xd.Load(path);
            }
            else
            {
                // A missing file yields defaultValue without creating it; an existing but
                // unparsable file makes Load throw.
                return defaultValue;
            }

            XmlElement node = (XmlElement)xd.SelectSingleNode("Config/" + grounp + "/add[@key='" + key + "']");
            if (node != null)
            {
                return node.GetAttribute("value");
            }
            return defaultValue;
        }

    }
}
