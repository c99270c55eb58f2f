/*
 * Edits the POS database connection settings and contains helpers that build a POS installer. On
 * first load, the IP, port and name come from stored system values, or from the issESHOP5
 * connection string when no IP is stored; Save writes the three trimmed fields back. initSetting
 * must run before the installer helpers, because it fills the shared names and paths they read.
 * WriteConfigXmlFile writes setup.xml, and createSetupExe packs it with the setup files into a
 * self-extractor.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.IO;
using System.Text;
using Ionic.Zip;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Adm_InitialSetting : BasePage
{
  /// <summary>
  /// The stored text is split directly in InitDate with no decoding step.
  /// </summary>
  private string _connectString = ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString;

  /// <summary>
  /// Installer settings shared by the helper methods; they stay empty until initSetting fills them
  /// for the POS tool type.
  /// </summary>
  string commandLine = string.Empty;
  string fileFolder = string.Empty;
  string comment = string.Empty;
  string fsSetupFolderName = string.Empty;
  string xmlName = string.Empty;
  string selfExtractorName = string.Empty;
  private string[] filesSetup;
  protected void Page_Load(object sender, EventArgs e)
  {
    if (!IsPostBack)
    {
      InitDate();
    }
    // Registered on every request, postbacks included, so the layout script runs after each round
    // trip.
    RegisterJs("SetDivHegith(1, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
  }

  public void InitDate()
  {
    string dbIP = GetValueByPramId("posdbipsetting");
    string dbPort = GetValueByPramId("posdbportsetting");
    string dbName = GetValueByPramId("posdbnamesetting");
    string httpParentUrl = GetValueByPramId("httpParentUrl");
    // The connection string is used only when no IP is stored, and in that case the port and name
    // also come from it rather than from their stored values.
    if (String.IsNullOrEmpty(dbIP))
    {
      string[] str1 = _connectString.Split(Convert.ToChar(";"));
      string[] str2 = null;
      string[] str3 = null;
      foreach (string s in str1)
      {
        str2 = s.Split(Convert.ToChar("="));
        // IndexOf greater than 0 matches keys such as Data Source where SOURCE is not at the
        // start; a key beginning with SOURCE would not match.
        if (str2[0].ToUpper().IndexOf("SOURCE") > 0)
        {
          // A comma at index 1 or later splits server and port (SRV,1500 gives SRV and 1500);
          // otherwise the port defaults to 1433.
          if (str2[1].IndexOf(",") < 1)
          {
            txtDBIP.Text = str2[1].Trim();
            txtDBPort.Text = "1433";
          }
          else
          {
            str3 = str2[1].Split(Convert.ToChar(","));
            txtDBIP.Text = str3[0].Trim();
            txtDBPort.Text = str3[1].Trim();
          }
        }
        // Matches keys such as Initial Catalog in the same way, so the database name fills
        // txtDBName.
        if (str2[0].ToUpper().IndexOf("CATALOG") > 0)
        {
          txtDBName.Text = str2[1].Trim();
        }
      }
    }
    else
    {
      txtDBIP.Text = dbIP;
      txtDBPort.Text = dbPort;
      txtDBName.Text = dbName;
    }
  }

  private void initSetting()
  {
    // Only the POS tool type sets the fields; any other selection leaves them empty.
    if (ddlToolType.SelectedValue == "POS")
    {
      filesSetup = new string[2] { "POS.net.msi", "POSsetup.exe" };

      commandLine = "\"C:\\Program Files\\EVMETOR\\POS.net\\temp\\POSSetup\\POSsetup.exe\"";
      fileFolder = Server.MapPath("~/POS/");
      comment = "POS.net 安装";
      fsSetupFolderName = "POSSetup";
      xmlName = "setup.xml";
      selfExtractorName = "POS.net setup.exe";
    }
  }

  /// <summary>
  /// 检测文件夹是否可写
  /// </summary>
  /// <param name="path"></param>
  /// <returns></returns>
  private bool CheckFolderWriteable(string path)
  {
    try
    {
      // Tests writability by creating and deleting test.xml. The name is concatenated directly, so
      // path must end with a separator, and any exception, such as denied access, yields false.
      if (!Directory.Exists(path))
      {
        return false;
      }

      string filepath = "test.xml";
      using (FileStream f = File.Create(path + filepath))
      {
        f.WriteByte(Convert.ToByte(true));
      }
      File.Delete(path + filepath);
      return true;
    }
    catch
    {
      return false;
    }
  }

  /// <summary>
  /// 创建xml文件
  /// </summary>
  /// <param name="path"></param>
  /// <param name="serverIp"></param>
  /// <param name="serverPort"></param>
  /// <param name="serverName"></param>
  /// <returns></returns>
  private bool WriteConfigXmlFile(string path, string serverIp, string serverPort, string serverName)
  {
    // xmlName is empty unless initSetting ran first, in which case the file is setup.xml under
    // path.
    string filePath = path + xmlName;
    using (XmlTextWriter writer = new XmlTextWriter(filePath, Encoding.UTF8))
    {
      writer.Formatting = Formatting.Indented;
      writer.WriteStartDocument();
      writer.WriteStartElement("dataconfig");
      writer.WriteElementString("serverIp", serverIp);
      writer.WriteElementString("serverPort", serverPort);
      writer.WriteElementString("dataBaseName", serverName);
      writer.WriteEndElement();
      writer.WriteEndDocument();
      //刷新文件
      writer.Flush();
    }
    return true;
  }


  /// <summary>
  /// Places setup.xml and every listed file under the POSSetup folder of the archive. A missing
  /// file throws before anything is saved. The executable extracts quietly, overwriting existing
  /// files, and then runs commandLine. setup.xml is deleted only after the save succeeds.
  /// </summary>
  private void createSetupExe(string path, string[] setupFileName)
  {
    string filepath = path + xmlName;
    var fsSetupFolderPath = fsSetupFolderName;
    try
    {
      using (ZipFile zip = new ZipFile())
      {
        zip.AddFile(filepath, fsSetupFolderPath);
        int i;
        for (i = 0; i < setupFileName.Length; i++)
        {
          if (File.Exists(path + setupFileName[i]))
          {
            zip.AddFile(path + setupFileName[i], fsSetupFolderPath);
          }
          else
          {
            throw (new Exception("打包的文件" + setupFileName[i] + "不存在!"));
          }
        }
        zip.Comment = comment;

        SelfExtractorSaveOptions options = new SelfExtractorSaveOptions();
        options.Flavor = SelfExtractorFlavor.ConsoleApplication;
        options.RemoveUnpackedFilesAfterExecute = false;
        options.PostExtractCommandLine = commandLine;
        options.DefaultExtractDirectory = @"C:\Program Files\EVMETOR\POS.net\temp";
        options.Quiet = true;
        options.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;

        zip.SaveSelfExtractor(path + selfExtractorName, options);
      }

      File.Delete(filepath);
    }
    catch (Exception e)
    {
      throw e;
    }
  }



  /// <summary>
  /// Rejects any blank field before storing, so the three system values are written together only
  /// when all are filled.
  /// </summary>
  public void btnSave_Click(object sender, EventArgs e)
  {
    if (txtDBIP.Text.Trim() == "")
    {
      Alert("数据库IP不能为空！", Page);
      return;
    }
    if (txtDBPort.Text.Trim() == "")
    {

      Alert("数据库端口号不能为空!", Page);
      return;
    }
    if (txtDBName.Text.Trim() == "")
    {
      Alert("数据库名称不能为空！", Page);
      return;
    }
    try
    {
      SetValueByPramId("posdbipsetting", txtDBIP.Text.Trim());
      SetValueByPramId("posdbportsetting", txtDBPort.Text.Trim());
      SetValueByPramId("posdbnamesetting", txtDBName.Text.Trim());

      Alert("保存成功！", Page);
    }
    catch (Exception ex)
    {
      Alert("生成安装包失败：" + ex.Message.Replace("'", ""), Page);
    }
  }

  public void btnUpdate_Click(object sender, EventArgs e)
  {
  }
  public void btnDefault_Click(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// The stored value is trimmed, so InitDate treats a whitespace-only IP as missing.
  /// </summary>
  private string GetValueByPramId(string pramId)
  {
    return CommonBLL.GetSystemValue(pramId).Trim();
  }

  private bool SetValueByPramId(string key, string value)
  {
    return CommonBLL.SetSystemValue(key, value);
  }
}
