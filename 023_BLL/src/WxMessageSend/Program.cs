/*
 * Starts the WxMessageSend Windows service. Main first hooks assembly resolution so dependent DLLs
 * can be loaded from resources embedded in this executable, then Run builds the service. When
 * arguments are given, it takes the service name from the first and decodes product and database
 * settings from the second into the static Comm.ProductModel, which InitCloudVIp then reads to set
 * up the shared SIGfunc.CloudMain component. Write appends timestamped lines to log.txt and
 * receives both caught exceptions. GetProductObj, Deserialize and CreateConfig are public helpers
 * for parsing a settings string, XML deserialization and writing AppConfig.xml.
 */
using BLL;
using BLL.CardDB;
using Model;
using JalviNo.eShop.CloudVIpService;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using JalviNo.Framework.DBHelper;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using Model.Enums;
using System.Net.Sockets;
using System.Windows.Forms;
using WxMessageSend.Comm;

namespace WxMessageSend
{
    static class Program
    {

        //一定要关联资源文件 Resource1 里的属性 不然会报找不到文件
        private static Dictionary<string, Assembly> _dlls = new Dictionary<string, Assembly>();
        private static Dictionary<string, object> _assemblies = new Dictionary<string, object>();
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] args)
        {
            //程序启动后运行的代码
            ResolveResource();
            Run(args);
        }

        // Kept apart from Main so that the libraries it uses are loaded only after the resolve
        // handler is registered.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Run(string[] args)
        {
            // Any exception while building the service or decoding the arguments lands in the
            // catch below and is logged through Write; BeginRun is then never reached, so the
            // service does not run.
            try
            {

                ServiceBase[] ServicesToRun;
                WxMessageSend.Service1 entity = new WxMessageSend.Service1();
                ServicesToRun = new ServiceBase[]
                {
                    entity
                };
                // With arguments, args[0] must contain '=' and args[1] must exist; fewer than two
                // arguments, or no '=' in the first, throws IndexOutOfRangeException into the
                // catch. Without arguments the service keeps the name Service1 gives it, and the
                // static product settings are not filled here.
                if (args.Length > 0)
                {
                    string[] arr = new string[2];
                    arr = args[0].Split('=');
                    // Only the segment after the first '=' becomes the service name: "/n=WxSend"
                    // yields "WxSend", and "a=b=c" yields "b".
                    ServicesToRun[0].ServiceName = arr[1];

                    // Drops the first six characters of args[1] as a fixed-length prefix; a
                    // 26-character argument leaves the 20 characters from index 6, which must be
                    // Base64 text.
                    string dataSource = args[1].Substring(6, args[1].Length - 6);
                    JavaScriptSerializer Serializer = new JavaScriptSerializer();
                    global::Model.ProductDataInfo product = new global::Model.ProductDataInfo();
                    // The remainder is Base64-decoded by EncryptAndDecrypt.DecodeBase64 and the
                    // result parsed as JSON into ProductDataInfo; malformed input throws and is
                    // logged by the catch.
                    global::Model.ProductDataInfo _entity = Serializer.Deserialize<global::Model.ProductDataInfo>(global::BLL.EncryptAndDecrypt.DecodeBase64(dataSource));
                    // Copies the decoded settings into the static Comm.ProductModel, which
                    // InitCloudVIp reads next, so these assignments must stay before that call;
                    // ProductId is stored in its string form.
                    Comm.ProductModel.ProductName = _entity.ProductName;
                    Comm.ProductModel.ExampleName = _entity.ExampleName;
                    Comm.ProductModel.ProductId = _entity.ProductId.ToString();
                    Comm.ProductModel.DBPort = _entity.DBPort;
                    Comm.ProductModel.DBName = _entity.DBName;
                    Comm.ProductModel.Password = _entity.Password;
                    Comm.ProductModel.Account = _entity.Account;
                    Comm.ProductModel.Product = _entity.Product;

                    //初始化云会员
                    InitCloudVIp();
                }

                BeginRun(ServicesToRun);
            }
            catch (Exception ex)
            {
                Write(ex.Message);
            }

        }

        static void BeginRun(ServiceBase[] ServicesToRun)
        {
            // ServiceBase.Run hands the services to the service control manager and blocks until
            // they stop.
            ServiceBase.Run(ServicesToRun);
        }

        /// <summary>
        /// 通过config创建服务对象
        /// </summary>
        /// <param name="strdata"></param>
        /// <returns></returns>
        public static global::Model.ProductDataInfo GetProductObj(string strdata)
        {
            global::Model.ProductDataInfo objproduct = new global::Model.ProductDataInfo();
            // Expects at least eight ';'-separated key=value segments in a fixed order: name, id,
            // example name, port, database name, account, password, product; fewer segments throw
            // IndexOutOfRangeException.
            string[] array = strdata.Split(new char[] { ';' });
            // The first segment is read at index 2 of its '=' split, so it needs two '=' signs:
            // "x=y=Shop" gives "Shop". The other segments take index 1, so any text after a second
            // '=' in their values is dropped.
            objproduct.ProductName = array[0].Split(new char[] { '=' })[2].Trim();
            // Convert.ToInt32 throws FormatException when the id value is not a whole number, for
            // example "ProductId=abc".
            objproduct.ProductId = Convert.ToInt32(array[1].Split(new char[] { '=' })[1].Trim());
            objproduct.ExampleName = array[2].Split(new char[] { '=' })[1].Trim();
            objproduct.DBPort = array[3].Split(new char[] { '=' })[1].Trim();
            objproduct.DBName = array[4].Split(new char[] { '=' })[1].Trim();
            objproduct.Account = array[5].Split(new char[] { '=' })[1].Trim();
            objproduct.Password = array[6].Split(new char[] { '=' })[1].Trim();
            objproduct.Product = array[7].Split(new char[] { '=' })[1].Trim();
            return objproduct;
        }

        /// <summary>
        /// 数据反序列化
        /// </summary>
        /// <param name="type"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static object Deserialize(Type type, string s)
        {
            using (StringReader reader = new StringReader(s))
            {
                // The result is returned as object, so callers must cast it to the type they
                // passed; XmlSerializer throws InvalidOperationException when the XML does not
                // match that type.
                var serializer = new XmlSerializer(type);
                //If you deserialize the same object type more than once, this cached information is reused, and performance is optimized.
                return serializer.Deserialize(reader);
            }
        }

        public static void CreateConfig(global::Model.ProductDataInfo ProductData)
        {

            Comm.ProductModel.ProductName = ProductData.ProductName;
            Comm.ProductModel.ProductName = ProductData.ProductName;

            // AppConfig.xml is resolved against the executable's directory, not the current
            // working directory.
            string strPath = Application.StartupPath + "\\AppConfig.xml";
            
            //初始化config数据
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "PorductName", ProductData.ProductName);
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "ExampleName", ProductData.ExampleName);
            // Each value is written under appSettings through SIXmlEditor.SetXmlNode; the keys
            // PorductName and PorductId are spelled this way, so code reading the file must use
            // the same spellings.
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "PorductId", ProductData.ProductId.ToString());
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "DBPort", ProductData.DBPort);
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "DBName", ProductData.DBName);
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "Password", ProductData.Password);
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "Account", ProductData.Account);
            SIXmlEditor.SetXmlNode(strPath, "appSettings", "Product", ProductData.Product);

        }

        /// <summary>
        /// 写文件记录日志
        /// </summary>
        public static void Write(string content)
        {
            // Opens log.txt in the application base directory in Append mode, which creates the
            // file when it is missing.
            FileStream fs = new FileStream(System.AppDomain.CurrentDomain.BaseDirectory + "\\log.txt", FileMode.Append);
            StreamWriter sw = new StreamWriter(fs);
            // The format uses hh, a 12-hour clock without an AM/PM marker, so 14:05:09 and
            // 02:05:09 both appear as 02:05:09.
            sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + " :" + content);
            sw.Flush();
            sw.Close();
            fs.Close();
        }
        /// <summary>
        /// Looks up the requested full assembly name in _dlls and hands each stored assembly out
        /// once: the entry is set to null after the first hit, so a second request for that name,
        /// like a name never stored, throws DllNotFoundException.
        /// </summary>
        private static Assembly ResolveHandler(object sender, ResolveEventArgs args)
        {
            Assembly value;
            var name = new AssemblyName(args.Name).FullName;
            if (_dlls.TryGetValue(name, out value) && value != null)
            {
                _dlls[name] = null;
                return value;
            }
            throw new System.DllNotFoundException(name);
        }

        private static void ResolveResource()
        {
            // Registers the resolver for assemblies embedded in this executable; it must be in
            // place before any type from those assemblies is used, which is why Main calls it
            // before Run.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs e)
        {
            // Builds the manifest resource name from the requested assembly's simple name,
            // dropping version and culture: a request whose simple name is Foo looks for
            // "WxMessageSend.Resources.Foo.dll".
            string resource = "WxMessageSend.Resources." + new AssemblyName(e.Name).Name + ".dll";
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            {
                if (stream == null)
                {
                    // Returning null tells the runtime this handler cannot supply the assembly, so
                    // the load fails as it would without the handler.
                    return null;
                }
                // Reads the whole embedded DLL into memory and loads it from the bytes rather than
                // from a file on disk.
                byte[] assemblyData = new byte[stream.Length];
                stream.Read(assemblyData, 0, assemblyData.Length);
                return Assembly.Load(assemblyData);
            }
        }
        /// <summary>
        /// 云会员组件初始化
        /// </summary>
        private static void InitCloudVIp()
        {
            // Runs only when DBName is non-empty and starts with "ES"; otherwise SIGfunc.CloudMain
            // is not assigned here.
            if (!string.IsNullOrEmpty(Comm.ProductModel.DBName) && Comm.ProductModel.DBName.StartsWith("ES"))
            {
                // Failures are logged and swallowed here, so Run still goes on to start the
                // service without the cloud component set up.
                try
                {
                    global::BLL.SIGfunc.CloudMain = new JalviNo.eShop.CloudVIpService.Main();

                    // Joins the settings as example name;port;database name;account;password, for
                    // example "A;1433;ESX;B;C".
                    string cloudConfig = string.Format("{0};{1};{2};{3};{4}", Comm.ProductModel.ExampleName, Comm.ProductModel.DBPort, Comm.ProductModel.DBName, Comm.ProductModel.Account, Comm.ProductModel.Password);
                    global::BLL.SIGfunc.CloudMain.Init("1", cloudConfig);
                }
                catch (Exception ex)
                {
                    Write(string.Format("云会员组件初始化异常：{0}", ex.Message));
                }

            }

        }

    }


}
