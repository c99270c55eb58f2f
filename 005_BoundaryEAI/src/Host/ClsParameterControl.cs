// Written from the calls in FrmParameter: the parameters of the host program (BRATENO, not in the repo).
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Control.STK
{
    /// <summary>
    /// 参数设置: 各参数为静态字段, 保存在 ClsGlobal.xmlConfigPath 下的 Parameter.xml
    /// </summary>
    public static class ClsParameterControl
    {
        /// <summary>
        /// Every public static field is saved and loaded by its name. Adding a field here stores it
        /// automatically, and renaming one loses its stored value.
        /// </summary>
        public static bool isLocalBackup;
        public static bool isOutputCursorKey;
        public static bool isAutoRunOnStart;
        public static bool isBarcodeRepeat;
        public static bool isInsertSoftwareDB;
        public static bool hasNumberDigit;
        public static bool isLocalQuery;
        public static bool isInsertDB;
        public static bool isUpdateDataFromDB;
        public static bool isAccordingtoBills;
        public static bool defaultSelectDataSetting;

        public static string defaultComPort;
        public static string defaultInterfaceType;
        public static string defaultSkinName;
        public static string defaultUsedSoftware;
        public static string defaultTransFileVer;
        public static string defaultBarcodeSeparate;
        public static string defaultBarcodeBetweenSeparate;
        public static string ssFileSaveDir;
        public static string ssFileSendDir;

        public static int defaultComType;
        public static int defaultOutputCursorKeyType;
        public static int defaultNumber;
        public static int defaultConnection;
        public static int defaultBarcodeSeparateNum;
        public static int defaultBarcodeBetweenSeparateNum;

        private static string ParameterFile
        {
            // Recomputed on every access, so a change of xmlConfigPath applies to the next load or
            // save.
            get { return Path.Combine(DBAccess.EAI.ClsGlobal.xmlConfigPath, "Parameter.xml"); }
        }

        private static FieldInfo[] Fields
        {
            // Reflection returns every public static field whatever its type, so each one must be
            // convertible from text by Convert.ChangeType.
            get { return typeof(ClsParameterControl).GetFields(BindingFlags.Public | BindingFlags.Static); }
        }

        /// <summary>
        /// 载入已保存的参数; 没有保存过的参数取默认值
        /// </summary>
        public static void initValues()
        {
            foreach (FieldInfo field in Fields)
            {
                // Resetting first means no value from an earlier load survives: value types get
                // their zero (false, 0). Strings are special-cased because Activator cannot create
                // a string.
                field.SetValue(null, field.FieldType == typeof(string) ? (object)string.Empty : Activator.CreateInstance(field.FieldType));
            }
            // Non-zero defaults are applied before the file is read, so any saved value overrides
            // them.
            defaultSkinName = "Default.ssk";
            defaultUsedSoftware = "TXT";
            defaultBarcodeSeparate = "{TAB}";
            defaultBarcodeBetweenSeparate = "{TAB}";
            defaultBarcodeSeparateNum = 1;
            defaultBarcodeBetweenSeparateNum = 1;
            isLocalBackup = true;
            isLocalQuery = true;

            if (File.Exists(ParameterFile))
            {
                XElement root = XElement.Load(ParameterFile);
                foreach (FieldInfo field in Fields)
                {
                    XElement item = root.Element(field.Name);
                    // A missing element keeps the default, so a file written before a field
                    // existed still loads.
                    if (item != null)
                    {
                        // The element text is parsed into the field's type: "true" becomes true
                        // and "12" becomes 12. Text that doesn't parse throws out of initValues,
                        // and every field not yet read keeps its default.
                        field.SetValue(null, Convert.ChangeType(item.Value, field.FieldType));
                    }
                }
            }
        }

        /// <summary>
        /// 保存全部参数
        /// </summary>
        public static void Savevalues()
        {
            XElement root = new XElement("Parameter");
            foreach (FieldInfo field in Fields)
            {
                // Each field becomes an element named after it and holding the value's text; a
                // null string saves as an empty element and reloads as empty.
                root.Add(new XElement(field.Name, field.GetValue(null)));
            }
            // CreateDirectory does nothing when the folder exists; without it, saving on a first
            // run fails because the folder is missing.
            Directory.CreateDirectory(DBAccess.EAI.ClsGlobal.xmlConfigPath);
            root.Save(ParameterFile);
        }

        /// <summary>
        /// 按已保存的参数刷新程序中使用的参数
        /// </summary>
        public static void FreshGlobalValues()
        {
            // Refreshing is a full reload, so changes made in memory and not saved with Savevalues
            // are discarded.
            initValues();
        }
    }
}
