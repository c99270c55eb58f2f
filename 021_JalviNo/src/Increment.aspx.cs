/*
 * Registers value-added function licences and derives the database settings that decide which form
 * rows appear. On first load the page reads the issESHOP5 connection string and uses its database
 * name to set the special row and the standard flag. On validate, the selected function ID chooses
 * a branch. Most branches first skip work when a system value already records the function. They
 * then pass the code, database name, host, branch and operator to LockOper.ValueAddedFunV2 and, on
 * success, store the code under a per-function system key. GetConnection decrypts the connection
 * string, and GetCurrentDbName and GetCurrentHost read parts of it through SqlConnection.
 * CheckVaFunction and the two-argument ValidateCode derive a code from a serial with the same
 * digit arithmetic.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Collections.Generic;
using EVMETOR.ISHOP4.MODEL.Custom;
using Newtonsoft.Json;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using JalviNo.CalteNo.Common;
using System.Data.SqlClient;
using JalviNo.CalteNo.Domain;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Adm_Increment : BasePage
{

  /// <summary>
  /// Runs its setup only on the first request, since the drop-down and row visibility keep their
  /// state across postbacks through view state.
  /// </summary>
  protected void Page_Load(object sender, EventArgs e)
  {
    if (!IsPostBack)
    {
      // When the TradeVersions system value is A, the item with value 24 is removed from the
      // drop-down so per-branch registration cannot be chosen.
      bool isStandard = PubClass.GetSystemValue("TradeVersions") == "A";
      if (isStandard)
      {
        ListItem item = ddlItem.Items.FindByValue("24");
        ddlItem.Items.Remove(item);
      }

      #region
      // When eShopEN.ini exists, the string is decoded the same way as in GetConnection; otherwise
      // the stored value is read as Base64-encoded ASCII text.
      string connectString = "";
      if (System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/eShopEN.ini")))
      {
        var connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString;
        // Two decryption layers are removed, the one made with the second key first, and the plain
        // result is then deserialized from a JSON string literal.
        connectionString = JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(connectionString, "DES_KEY_PLACEHOLDER_2");
        connectionString = JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(connectionString, "DES_KEY_PLACEHOLDER_1");
        connectString = JsonConvert.DeserializeObject<string>(connectionString);
      }
      else
      {
        connectString = System.Text.Encoding.ASCII.GetString(System.Convert.FromBase64String(System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString));
      }

      // Scans each semicolon-separated pair for a key named database, ignoring case. For example,
      // Database=eBeauty5 stores ebeauty5 in _strDBName, hides trSpecial and sets _blStandard to
      // true, while any other name shows the row and clears the flag.
      if (!string.IsNullOrEmpty(connectString))
      {
        string[] attr = connectString.Split(Convert.ToChar(";"));
        for (int i = 0; i < attr.Length; i++)
        {
          if (attr[i].Split(Convert.ToChar("="))[0].ToLower() == "database")
          {
            _strDBName = attr[i].Split(Convert.ToChar("="))[1].ToLower();
            if (attr[i].Split(Convert.ToChar("="))[1].ToLower() == "ebeauty5")
            {
              this.trSpecial.Visible = false;
              _blStandard = true;
            }
            else
            {
              this.trSpecial.Visible = true;
              _blStandard = false;
            }
          }
        }
      }
      else
      {
        this.trSpecial.Visible = false;
        _blStandard = true;
      }
      #endregion
    }
  }

  /// <summary>
  /// Validates the entered code for the function chosen in ddlItem and records it as a system
  /// value. Every path ends in an alert, and each failure returns before anything is stored.
  /// </summary>
  protected void btnValidate_Click(object sender, EventArgs e)
  {
    string functionID = ddlItem.SelectedValue;
    string Code = txtValidateCode.Text;
    string personCtrlCode = txtSpecialRegInfo.Text.Trim();

    // Functions 20, 96 and 35 skip these checks. Every other function needs a non-empty code of
    // exactly 16 characters before any branch runs.
    if (functionID != "20" && functionID != "96")
    {
      if (functionID != "35")
      {
        if (string.IsNullOrEmpty(Code))
        {
          Alert("请输入许可证号", Page);
          return;
        }
        if (Code.Length != 16)
        {
          Alert("输入的注册号必须为16位的数字，请重新输入！", Page);
          return;
        }
      }
    }

    // A non-empty vafunc_20 value marks the function as registered, so the code is neither
    // validated nor stored again.
    if (functionID.Equals("20"))
    {
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_20")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      {
        bool isValidate = false;

        // The connection string supplies the database name and host for the call. The receiving
        // overload, however, forwards only the function key, the code and the branch.
        string connection = GetConnection();
        var dbName = GetCurrentDbName(connection);
        var host = GetCurrentHost(connection);
        var errorMsg = string.Empty;
        isValidate = ValidateCode("20", Code
            , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
        // A message filled in by the lock check takes precedence over the generic invalid-code
        // alert.
        if (!isValidate)
        {
          if (!string.IsNullOrEmpty(errorMsg))
          {
            Alert(errorMsg, Page);
            return;
          }
          else
          {
            Alert("许可证号无效！", Page);
            return;
          }
        }
        // The accepted code itself is the registration marker that the already-registered check
        // above tests on later attempts.
        CommonBLL.SetSystemValue("vafunc_20", Code);
        Alert("注册成功！", Page);
      }
    }
    else if (functionID.Equals("18"))
    {
      // Same pattern as function 20, keyed on vafunc_18: already-registered check, validation with
      // the login branch, then storing the code.
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_18")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      var connection = this.GetConnection();
      var dbName = this.GetCurrentDbName(connection);
      var host = this.GetCurrentHost(connection);
      var errorMsg = string.Empty;
      var isValidate = ValidateCode("18", Code
        , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_18", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("2"))
    {
      // Same pattern, keyed on vafunc_2.
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_2")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      var connection = this.GetConnection();
      var dbName = this.GetCurrentDbName(connection);
      var host = this.GetCurrentHost(connection);
      var errorMsg = string.Empty;
      var isValidate = ValidateCode("2", Code
        , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_2", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("23"))
    {
      // For function 23, an already-registered state still inserts a YZF payment way with flag 0
      // when none exists, so that default payment record is present before returning.
      t_bd_payment_info bDPayment = new t_bd_payment_info();
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_23")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        //0322翼支付默认生成
        if (!_paybll.Exists("YZF", "0"))
        {
          bDPayment.pay_way = "YZF";
          bDPayment.pay_flag = "0";
          bDPayment.pay_name = "翼支付";
          bDPayment.rate = 1;
          bDPayment.default_amt = 0;
          bDPayment.jf_flag = "";
          bDPayment.acc_flag = "";
          bDPayment.pay_memo = "系统默认";
          _paybll.Insert(bDPayment);
        }

        return;
      }
      var connection = this.GetConnection();
      var dbName = this.GetCurrentDbName(connection);
      var host = this.GetCurrentHost(connection);
      var errorMsg = string.Empty;
      var isValidate = ValidateCode("23", Code
        , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }

      // After validation, function 23 stores the entered code under vafunc_yzf. It then stores
      // under vafunc_23 a code that CheckVaFunction derives from the decrypted Key_Serial, not the
      // entered code.
      CommonBLL.SetSystemValue("vafunc_yzf", Code);
      string skey = CommonBLL.GetSystemValue("Key_Serial", "");
      // An empty Key_Serial is passed through undecrypted. CheckVaFunction then loops zero times
      // and returns only its two boundary digits: for ID 23, funcId 25 gives 16.
      if (skey.Length > 0)
      {
        skey = SIString.Decrypt(skey);
      }
      Code = CheckVaFunction(functionID, skey);

      CommonBLL.SetSystemValue("vafunc_23", Code);

      Alert("注册成功！", Page);

    }
    else if (functionID.Equals("19"))
    {
      t_bd_payment_info bDPayment = new t_bd_payment_info();
      // Function 19 takes its marker key from SystemKeyConstants.Vfunc19 instead of a literal
      // string; the same key is used for the check and the store.
      var guidNoKeyValuePair = SystemKeyConstants.Vfunc19;
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue(guidNoKeyValuePair.Key)))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);

        return;
      }
      var connection = this.GetConnection();
      var dbName = this.GetCurrentDbName(connection);
      var host = this.GetCurrentHost(connection);
      var errorMsg = string.Empty;
      var isValidate = ValidateCode("19", Code
        , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }

      guidNoKeyValuePair = SystemKeyConstants.Vfunc19;
      CommonBLL.SetSystemValue(guidNoKeyValuePair.Key, Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("17"))
    {
      t_bd_payment_info bDPayment = new t_bd_payment_info();
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_17")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      bool isValidate = false;

      string connection = GetConnection();
      var dbName = GetCurrentDbName(connection);
      var host = GetCurrentHost(connection);
      var errorMsg = string.Empty;
      isValidate = ValidateCode("17", Code
          , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_17", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("24"))
    {
      // Function 24 is registered per branch. The branch number from txtBranch is required, it
      // prefixes the system key (branch 001 gives 001vafunc_24), and it replaces the login branch
      // in the validation call.
      if (this.txtBranch.objNo.Text.Trim() == "")
      {
        Alert("分店不能为空，请重新输入！", Page);
        return;
      }
      string branchno = this.txtBranch.objNo.Text.Trim();
      t_bd_payment_info bDPayment = new t_bd_payment_info();
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue(branchno + "vafunc_24")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      bool isValidate = false;

      string connection = GetConnection();
      var dbName = GetCurrentDbName(connection);
      var host = GetCurrentHost(connection);
      var errorMsg = string.Empty;
      isValidate = ValidateCode("24", Code
          , dbName, branchno, BasePage.GVar.OperId, host, ref errorMsg);

      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue(branchno + "vafunc_24", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("25"))
    {
      t_bd_payment_info bDPayment = new t_bd_payment_info();
      // Same pattern as function 20, keyed on vafunc_25.
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_25")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      bool isValidate = false;

      string connection = GetConnection();
      var dbName = GetCurrentDbName(connection);
      var host = GetCurrentHost(connection);
      var errorMsg = string.Empty;
      isValidate = ValidateCode("25", Code
          , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);

      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_25", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("26"))
    {
      // Same pattern, keyed on vafunc_26.
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_26")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      bool isValidate = false;

      string connection = GetConnection();
      var dbName = GetCurrentDbName(connection);
      var host = GetCurrentHost(connection);
      var errorMsg = string.Empty;
      isValidate = ValidateCode("26", Code
          , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);

      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_26", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("27"))
    {
      // Function 27 has no already-registered check, so every successful validation overwrites
      // vafunc_27.
      bool isValidate = false;

      string connection = GetConnection();
      var dbName = GetCurrentDbName(connection);
      var host = GetCurrentHost(connection);
      var errorMsg = string.Empty;
      isValidate = ValidateCode("27", Code
          , dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_27", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("35"))
    {
      // Function 35 was exempt from the length check above, so an empty or shorter code goes
      // straight to ValueAddedFunV2.
      if (!string.IsNullOrEmpty(CommonBLL.GetSystemValue("vafunc_35")))
      {
        Alert("该项目以往已正确注册，无需再重新注册！", Page);
        return;
      }
      var isValidate = false;
      var connection = GetConnection();
      var dbName = GetCurrentDbName(connection);
      var host = GetCurrentHost(connection);
      var errorMsg = string.Empty;
      isValidate = ValidateCode("35", Code, dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
      if (!isValidate)
      {
        if (!string.IsNullOrEmpty(errorMsg))
        {
          Alert(errorMsg, Page);
          return;
        }
        else
        {
          Alert("许可证号无效！", Page);
          return;
        }
      }
      CommonBLL.SetSystemValue("vafunc_35", Code);
      Alert("注册成功！", Page);
    }
    else if (functionID.Equals("31"))
    {
      {
        // Function 31 uses the three-argument overload, which looks up the connection, database
        // name and host itself and then forwards in the same way.
        var errorMsg = string.Empty;
        var isValidate = ValidateCode("31", Code, ref errorMsg);
        if (!isValidate)
        {
          Alert(!string.IsNullOrEmpty(errorMsg) ? errorMsg : "许可证号无效！", Page);
          return;
        }
        CommonBLL.SetSystemValue("vafunc_31", Code);
        Alert("注册成功！", Page);
      }
    }
    else
    {
      // Any value without a branch above, including 96, ends here with a failure alert and nothing
      // stored.
      Alert("注册失败！", Page);
    }
  }

  /// <summary>
  /// 根据功能项目ID和序列号生成功能注册码
  /// </summary>
  /// <param name="strFuncid">功能项目ID</param>
  /// <param name="strSerino">序列号</param>
  /// <returns></returns>
  public static string CheckVaFunction(string strFuncid, string strSerino)
  {
    // A non-numeric ID makes TryParse leave funcId at 0, which the +2 turns into 2.
    int funcId;
    int.TryParse(strFuncid, out funcId);
    funcId += 2;
    string codebuf = "";
    // numbuf1 comes from the tens digit plus 4 and numbuf3 from the units digit plus 6, each taken
    // mod 10. For ID 23, funcId 25 gives numbuf1 6 and numbuf3 1.
    string numbuf1 = ((4 + funcId / 10) % 10).ToString();
    string numbuf3 = ((6 + funcId % 10) % 10).ToString();
    int num1, num3;
    // The names cross over: num1 holds numbuf3's value and num3 holds numbuf1's. The loop's
    // even-position factor uses num1 and its odd-position factor uses num3.
    int.TryParse(numbuf3, out num1);
    int.TryParse(numbuf1, out num3);

    // The first two serial characters are skipped and the rest are taken in pairs. Each digit is
    // multiplied by an absolute, position-dependent factor and reduced mod 8, so every input
    // character yields one output digit from 0 to 7.
    for (int i = 2; i < strSerino.Length; i++)
    {
      var itemCode = strSerino.Substring(i, 1);
      // Convert.ToInt16 throws a FormatException when the serial holds a non-digit character at
      // this position.
      int num5 = Convert.ToInt16(itemCode) * Math.Abs(num1 + i - 4) % 8;
      codebuf += num5.ToString();
      i++;
      // When an odd number of characters remains, the loop stops after the first half of the last
      // pair.
      if (i >= strSerino.Length)
      {
        break;
      }

      itemCode = strSerino.Substring(i, 1);
      num5 = Convert.ToInt16(itemCode) * Math.Abs(num3 - i - 6) % 8;
      codebuf += num5.ToString();
    }

    // The output is one digit longer than a serial of three or more characters, because two
    // characters are dropped and two boundary digits are added. A 15-character serial therefore
    // gives 16 characters, and a 16-character serial gives 17.
    return numbuf3 + codebuf + numbuf1;
  }

  /// <summary>
  /// 根据锁序列号验证注册码
  /// </summary>
  /// <param name="as_funcid">功能项目ID</param>
  /// <param name="Code">注册码</param>
  /// <returns></returns>
  private bool ValidateCode(string as_funcid, string Code)
  {
    // Recomputes the expected code from GVar.LockSerialNo using CheckVaFunction's arithmetic with
    // 1-based positions. Index i - 1 and factors shifted by one make the terms equal, but the loop
    // starts at position 3, so only 14 serial digits are used and 16 characters result.
    Int64 Num1, Num3, Num5;
    string serial = "";
    // Without GVar the serial stays empty, and the length test below rejects the code.
    if (GVar != null)
    {
      serial = GVar.LockSerialNo;
    }

    string key = serial;
    string retcode = Code;
    // Both the code and the serial must be exactly 16 characters; anything else is rejected before
    // any digits are parsed.
    if (retcode.Length != 16 || key.Length != 16)
    {

      return false;
    }
    else
    {
      int idx1 = Convert.ToInt32(as_funcid) + 2;
      string codebuf = "";
      string numbuf1 = Convert.ToString((4 + Convert.ToInt32(idx1 / 10)) % 10);
      string numbuf3 = Convert.ToString((6 + idx1 % 10) % 10);
      Num1 = Convert.ToInt32(numbuf3);
      Num3 = Convert.ToInt32(numbuf1);

      for (int i = 3; i <= key.Length; i++)
      {
        var itemCode = key.Substring(i - 1, 1);
        Num5 = (Convert.ToInt32(itemCode) * Math.Abs(Num1 + i - 5)) % 8;
        codebuf = codebuf + Num5;
        i++;
        if (i > key.Length)
        {
          break;
        }

        itemCode = key.Substring(i - 1, 1);
        Num5 = (Convert.ToInt32(itemCode) * Math.Abs(Num3 - i - 5)) % 8;
        codebuf = codebuf + Num5;
      }

      codebuf = numbuf3 + codebuf + numbuf1;

      // string.Equals is an ordinal, case-sensitive comparison of the whole recomputed code.
      return (retcode.Equals(codebuf));
    }

  }

  /// <summary>
  /// Convenience overload that gathers the connection details and the login branch and operator
  /// before delegating to the seven-argument form.
  /// </summary>
  private bool ValidateCode(string key, string registrationCode, ref string errorMsg)
  {
    var connection = GetConnection();
    var dbName = GetCurrentDbName(connection);
    var host = GetCurrentHost(connection);
    return ValidateCode(key, registrationCode, dbName, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, host, ref errorMsg);
  }

  /// <summary>
  /// 验证逻辑在SiXun.CalteNo.Common.LockOper.ValueAddedFunV2方法中
  /// </summary>
  /// <param name="key"></param>
  /// <param name="registrationCode"></param>
  /// <param name="dbName"></param>
  /// <param name="branchNo"></param>
  /// <param name="operId"></param>
  /// <param name="host"></param>
  /// <param name="errorMsg"></param>
  /// <returns></returns>
  private bool ValidateCode(string key, string registrationCode, string dbName
      , string branchNo, string operId, string host, ref string errorMsg)
  {
    // The database name, operator and host are accepted but not used; only the function key, code
    // and branch reach ValueAddedFunV2, with errorMsg passed by reference.
    return LockOper.ValueAddedFunV2(key, registrationCode, branchNo, ref errorMsg);
  }

  /// <summary>
  /// 功能96验证许可证号
  /// </summary>
  /// <param name="Code"></param>
  /// <param name="errMsg"></param>
  /// <returns></returns>
  private bool Check96Code(string Code, ref string errMsg)
  {
    // Checks a function-96 licence by decrypting it, splitting it on the vertical bar and
    // requiring its first two fields to match the lock key and the current database name, ignoring
    // case.
    errMsg = string.Empty;
    if (string.IsNullOrEmpty(Code.Trim()))
    {
      errMsg = "许可证号不能为空！";
      return false;
    }

    string connection = GetConnection();
    string key = BasePage.GVar.LockKey.Trim();
    string strDBName = GetCurrentDbName(connection);

    // When no lock key is cached, GrantInfoSoftV2 fetches one. On success the key and a
    // tab-separated customer summary are cached in GVar, and the summary's sixth field is left
    // empty.
    if (string.IsNullOrEmpty(key))
    {
      string Info = string.Empty;
      LockOperResult<LockGrantResultData> result = null;
      var retcode = LockOper.GrantInfoSoftV2(BasePage.GVar.OperId, BasePage.GVar.LoginBranchNo, "", ref result, ref Info);
      if (retcode == 0 && result.Code == 0 && result.Data != null)
      {
        BasePage.GVar.LockKey = result.Data.LockNo;

        key = BasePage.GVar.LockKey.Trim();

        BasePage.GVar.LockUserMessage =
            $"{result.Data.Customer}\t{result.Data.Agent}\t{result.Data.Area}\t{result.Data.PurchaseDate}\t{result.Data.RegisterDate}\t{""}\t{result.Data.ClientNumber}\t{result.Data.BranchNumber}";
      }
    }
    // A decryption that yields nothing rejects the code as invalid before any fields are read.
    string strDecrypt = SIString.DESDecrypt(Code, "");
    if (string.IsNullOrEmpty(strDecrypt))
    {
      errMsg = "不是有效的许可证号！";
      return false;
    }
    string[] arrCode = strDecrypt.Split(Convert.ToChar("|"));
    // At least three fields are required even though only the first two are compared.
    if (arrCode.Length < 3)
    {
      errMsg = "不是有效的许可证号！";
      return false;
    }

    if (!key.ToLower().Equals(arrCode[0].ToLower()) || !strDBName.ToLower().Equals(arrCode[1].ToLower()))
    {
      errMsg = "许可证号不正确！";
      return false;
    }

    return true;
  }

  /// <summary>
  /// The SqlConnection is created only to parse the string and is never opened; Database reports
  /// the initial catalog named in it.
  /// </summary>
  private string GetCurrentDbName(string connectionString)
  {
    if (string.IsNullOrWhiteSpace(connectionString))
    {
      return string.Empty;
    }
    var connection = new SqlConnection(connectionString);
    return connection.Database;
  }

  /// <summary>
  /// Reduces Data Source to a bare host by cutting off a backslash instance part and then a comma
  /// port part, so SRV\SQL,1433 becomes SRV. A dot, or the workstation ID (which defaults to the
  /// local machine name), is mapped to 127.0.0.1.
  /// </summary>
  private string GetCurrentHost(string connectionString)
  {
    if (string.IsNullOrWhiteSpace(connectionString))
    {
      return string.Empty;
    }
    var connection = new SqlConnection(connectionString);
    var dataSource = connection.DataSource ?? string.Empty;
    var host = string.Empty;

    if (!string.IsNullOrWhiteSpace(dataSource))
    {
      var index = dataSource.IndexOf(@"\", StringComparison.Ordinal);
      host = index == -1 ? dataSource : dataSource.Substring(0, index);

      index = host.IndexOf(",", StringComparison.Ordinal);
      host = index == -1 ? host : host.Substring(0, index);

      if (host == "." || host.ToUpper() == connection.WorkstationId.ToUpper())
      {
        host = "127.0.0.1";
      }
    }

    return host;
  }

  /// <summary>
  /// Both cases end by deserializing a JSON string literal. With eShopEN.ini present, two
  /// decryption layers are removed; without it, only the layer made with the first key.
  /// </summary>
  private String GetConnection()
  {
    if (System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/eShopEN.ini")))
    {
      var connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString;
      connectionString = JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(connectionString, "DES_KEY_PLACEHOLDER_2");
      connectionString = JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(connectionString, "DES_KEY_PLACEHOLDER_1");
      return JsonConvert.DeserializeObject<string>(connectionString);
    }
    else
    {
      var connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString;
      connectionString = JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(connectionString, "DES_KEY_PLACEHOLDER_1");
      return JsonConvert.DeserializeObject<string>(connectionString);

    }
  }

  private SYSOperatorBll _bll = new SYSOperatorBll();
  /// <summary>
  /// Used only by the function-23 branch to check for and insert the default YZF payment way.
  /// </summary>
  private BDPaymentInfoBll _paybll = new BDPaymentInfoBll();

  /// <summary>
  /// Set only in Page_Load's first-load path; as fields of a page instance created per request,
  /// they return to these defaults on every postback.
  /// </summary>
  public bool _blStandard = true;
  public string _strDBName = "";
}
