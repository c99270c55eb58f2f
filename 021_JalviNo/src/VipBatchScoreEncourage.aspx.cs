/*
 * Handles batch granting of score rewards to VIP cards, either from an uploaded Excel sheet or
 * from cards selected in grid gvVip. Both paths first narrow the cards to those the login branch
 * may manage, using GetCardBysysAll. They then call the BLL save method and UpdateVipDate, and
 * both steps must succeed. On success the grid is rebound. After an import, Card_Ids briefly holds
 * the imported ids so VipDataBind queries just those cards. The grid selection path is entered
 * from Page_Load when a postback names btnSet as its source with a non-empty argument.
 */
using JalviNo.CalteNo.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Web.UI;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Vip_VipBatchScoreEncourage : BasePage
{
    private RMVipInfoBll _bll = new RMVipInfoBll();

    /// <summary>
    /// Holds a quoted comma list of imported card ids only during the rebind that follows a
    /// successful import, and is emptied right after. While it is non-empty, VipDataBind uses it in
    /// place of the typed card id.
    /// </summary>
    private string Card_Ids = string.Empty;

    /// <summary>
    /// 积分返款奖励继承  批量赠送积分修改
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            // The setting is read once on the first load in Page_Load. If it is missing from
            // ViewState, area management is treated as off ("0").
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            return ViewState["vip_manage_by_area"].ToString();
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page with AjaxPro so client script can call its Ajax methods.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipBatchScoreEncourage), this.Page);
        if (!IsPostBack)
        {
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            gvVip.ResetEmptyData();
        }
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVip', 'SheetDetailDiv')", this.Page);
        // These read the raw postback target and argument. Only the btnSet client id with a
        // non-empty argument triggers the save of the grid selection.
        string string1 = Request.Params.Get(postEventSourceID);
        string StringA = Request.Params.Get(postEventArgumentID);
        if (string1 == "ctl00_MPContent_btnSet" && !string.IsNullOrEmpty(StringA))
        {
            ExecFunc(StringA);
        }
    }

    /// <summary>
    /// The function name argument is ignored; any value leads to SaveInfo.
    /// </summary>
    public void ExecFunc(string funcName) 
    {
        SaveInfo();

    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        // hideFileName carries the name of the chosen file from the client. The file content
        // itself comes from fileUploadItemNo.
        string myfilename = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(myfilename))
        {
            Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return;
        }
        //存放卡号、积分奖励值
        UploadAndImportFile(myfilename, "fileUploadItemNo");       
    }

    #region 根据用户传入的文件上传后再执行导入
    /// <summary>
    /// Saves the upload under a timestamped name and reads it into a DataTable. It keeps rows whose
    /// card id the login branch may manage, then saves the rewards and updates VIP dates. The saved
    /// file is deleted on every exit after it is written. Any exception is shown as an alert.
    /// </summary>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            string path = string.Empty;
            try
            {
                // The folder comes from the third semicolon-separated part of the
                // ChartImageHandler app setting, minus its first four characters. For example, a
                // part such as "dir=~/Up/" gives "~/Up/". A missing key or fewer than three parts
                // throws, and the exception is turned into this alert.
                path = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            //截取上传文件的文件名            
            string file = Path.GetFileNameWithoutExtension(fileName);
            //截取上传文件的类型
            string type = Path.GetExtension(fileName);
            //在文件名上添加时间，如：文件名为123，上午六点十三分二十二秒钟上传截取服务器文件名为123201213081652.jpg
            string f1 = string.Format("{0}{1}{2}", file, DateTime.Now.ToString("yyyyMMddhhmmss"), type);
            //合并一个路径
            string filepath = System.IO.Path.Combine(path, f1);
            // A file already at the timestamped path is replaced rather than kept.
            if (System.IO.File.Exists(filepath))
            {
                System.IO.File.Delete(filepath);
            }

            // Only the extension of the client-supplied name is checked, and nothing has been
            // saved yet when this check fails.
            if (!(type.ToUpper().Equals(".XLS") || type.ToUpper().Equals(".XLSX")))
            {
                Alert("导入的格式不正确，只能导入xls文件", this.Page);
                return;
            }

            if (strUploadType.Equals("fileUploadItemNo"))
            {
                fileUploadItemNo.PostedFile.SaveAs(filepath);
            }

            DataTable dt = null;
            if (type.ToUpper().Equals(".XLS") || type.ToUpper().Equals(".XLSX"))
            {
                dt = JalviNo.CalteNo.Common.ExcelHelper.GetDataTable(filepath);
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
                Alert("导入文件没有任何有效数据！", this.Page);
                return;
            }
            // Column 0 must hold the card id and column 1 the reward value. Any further columns
            // are ignored.
            int col = dt.Columns.Count;
            if (col < 2)
            {
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
                Alert("导入文件至少包含两列，第一列为会员ID，第二列为积分值！", this.Page);
                return;
            }
            List<CardImportDto> cardsTempList = GetCardBysysAll();
            if (cardsTempList == null || cardsTempList.Count == 0)
            {
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
                Alert("当前登录的账号没有可以操作的会员！", this.Page);
                return;
            }
            int row = dt.Rows.Count;
            List<CardImportDto> dataList = ConvertDt2RechargeDTO(dt);
            // The inner join keeps file rows whose card_id is in the managed list and drops all
            // others. ToDictionary throws ArgumentException if a card id appears more than once in
            // the joined result. The outer catch reports that as an alert.
            Dictionary<string, decimal> cardList =
                   (from a in cardsTempList
                    join b in dataList
                    on a.card_id equals b.card_id
                    select b).ToDictionary(c => c.card_id, c => c.now_acc_num);

            if (cardList == null || cardList.Count == 0)
            {
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
                Alert("该账号只能操作当前权限范围内的会员，请检查导入的会员信息！", this.Page);
                return;
            }
            string messqe = string.Empty;
            // messqe receives the BLL's failure text, which is shown if the import fails.
            bool isImprtSaveScorce = _bll.SaveBathScoreEncourageImport(cardList, BasePage.GVar.OperId, BasePage.GVar.LoginBranchNo, ref messqe);
            string id_s = string.Empty;
            string idss = string.Empty;
            // Two forms of the same ids are built: a plain list for UpdateVipDate and a quoted
            // list for the grid query. For example, keys A and B give "A,B," and "'A','B'," before
            // trimming.
            foreach (var item in cardList)
            {
                id_s += item.Key + ",";
                idss += "'"+item.Key + "',";
            }
            DateTime start_dt = DateTime.Now;
            bool res = this._bll.UpdateVipDate(id_s.TrimEnd(','), start_dt) > 0;
            // The import counts as successful only if the save succeeds and UpdateVipDate changes
            // at least one row.
            isImprtSaveScorce = isImprtSaveScorce && res;
            if (System.IO.File.Exists(filepath))
            {
                System.IO.File.Delete(filepath);
            }
            if (isImprtSaveScorce)
            {
                Card_Ids =  idss.TrimEnd(',') ;
                this.btnQuery_Click(null, null);
                Alert("导入完成,无效的会员号会自动舍弃；" + "共导入【" + cardList.Count + "】个会员！", this.Page);
                Card_Ids = "";
                return;
            }
            else
            {
                Alert("导入失败:" + messqe, this.Page);
                return;
            }
           
        }
        catch(Exception ex)
        {
            Alert(ex.Message.ToString(), this.Page);
        }
    }   
    #endregion

    /// <summary>
    /// Reads column 0 as card_id and column 1 as now_acc_num; here now_acc_num carries the reward
    /// amount, not a balance. Rows with a blank first cell are skipped. A blank or DBNull second
    /// cell becomes 0, since DBNull.ToString() gives an empty string. For example, a row ("V01",
    /// "") gives V01 with 0. A non-numeric value makes Convert.ToDecimal throw, and the error is
    /// re-thrown as ArgumentException with the same message.
    /// </summary>
    protected List<CardImportDto> ConvertDt2RechargeDTO(DataTable dt)
    {

        try
        {
            List<CardImportDto> rId = new List<CardImportDto>();

            var rowsList = dt.Rows;
            foreach (DataRow dr in rowsList)
            {
                var c0 = dr[0];
                if (c0 == null || c0.ToString().Trim() == "")
                {
                    continue;
                }
                string rechargeItemCode = c0.ToString().Trim();
                string prePayAmt = dr[1] == null || dr[1].ToString().Trim() == "" ? "0" : dr[1].ToString();//null也变为0记录
                rId.Add(new CardImportDto() { card_id = rechargeItemCode, now_acc_num = Convert.ToDecimal(prePayAmt) });
            }
            return rId;
        }
        catch (Exception e)
        {
            throw new ArgumentException(e.Message);
        }
    }

   


    /// <summary>
    /// Returns the cards, with their accumulated value, that the login branch may manage. A card
    /// qualifies only if today falls within its start and end dates. Dates are compared as
    /// yyyy-mm-dd text, so the time of day is ignored. Branch "0000", or a VipManageByArea value
    /// other than "0" or "1", adds no branch condition at all.
    /// </summary>
    public List<CardImportDto> GetCardBysysAll() 
    {
        try
        {
            //进入的用户名为非"0000"时限制权限
            string branchNo = BasePage.GVar.LoginBranchNo;
            string IsVipOnly = BasePage.GVar.IsVipOnly;
            string TradeType = BasePage.GVar.TradeType;
            // Quotes in the branch number are doubled because it is concatenated into the SQL text
            // below.
            string sqlBranchNo = branchNo == null ? null : branchNo.Replace("'", "''");
            string str = @" select card_id,isnull(now_acc_num,0)  as now_acc_num   from t_rm_vip_info as a
                            left join t_bd_branch_info as b  on a.branch_no=b.branch_no 
                         where 1=1
                            and convert(varchar(10),a.vip_start_date,121)<=convert(varchar(10),getdate(),121) 
                            and convert(varchar(10),a.vip_end_date,121)>=convert(varchar(10),getdate(),121) 
                            {0}  ";

            string conditionstr = string.Empty;
            // In area mode, allowed cards belong to branches whose branch_clsno equals the first
            // two characters of the login branch's branch_clsno.
            if (VipManageByArea == "1" && branchNo != "0000")
            {
                //新增行员归属于地域
                conditionstr = @" and  a.branch_no IN( select branch_no from t_bd_branch_info where branch_clsno=
                                (SELECT LEFT(branch_clsno,2) FROM dbo.t_bd_branch_info WHERE branch_no='" + sqlBranchNo + "' ))";
            }
            if (VipManageByArea == "0" && branchNo != "0000")
            {
                // With trade type "1", allowed branches are those headed by the login branch, plus
                // the login branch itself when its trade_type is '1'. If IsVipOnly is "0", cards
                // whose own branch has IsVipOnly '0' are also allowed.
                if (TradeType == "1")
                {
                    if (IsVipOnly == "0")
                    {
                        conditionstr = @" AND ( b.IsVipOnly='0' or a.branch_no 
                            IN( select branch_no from t_bd_branch_info 
                                where branch_header = '" + sqlBranchNo + "'  or (trade_type = '1' and branch_no ='" + sqlBranchNo + "' ) ) )";
                    }
                    else
                    {
                        conditionstr = " AND a.branch_no IN( select branch_no from t_bd_branch_info where branch_header = '" + sqlBranchNo + "' or (trade_type = '1' and branch_no ='" + sqlBranchNo + "') )";
                    }
                }
                else
                {
                    // For other trade types, IsVipOnly "0" allows cards of any branch flagged
                    // IsVipOnly '0'. Otherwise only the login branch's own cards are allowed, and
                    // that branch must be flagged '1'.
                    if (IsVipOnly == "0")
                    {
                        conditionstr = " and b.IsVipOnly='0' ";
                    }
                    else
                    {
                        conditionstr = " and b.IsVipOnly='1' and a.branch_no='" + sqlBranchNo + "' ";

                    }
                }
            }
            // An empty condition leaves just the validity-date filter.
            str = str.Replace("{0}", conditionstr);
            List<CardImportDto> tempList = EVMETOR.Common.Common.Convertor.DataTableToList<CardImportDto>(EVMETOR.ISHOP4.DAL.DBHelper.GetData(str)).ToList();
            return tempList;
        }
        catch (Exception ex)
        {
            throw new ArgumentException(ex.Message);
        }
    }
    #region val list
    /// <summary>
    /// hidVipSheet_No holds the selected card ids as a comma list, and hidNum holds the reward
    /// value. If either is empty, nothing happens and no message is shown. The value must parse as
    /// a decimal, but the original text is what is passed to SaveBathScoreEncourage.
    /// </summary>
    protected void SaveInfo()
    {
        string cardStr = hidVipSheet_No.Text.ToString().Trim();
        string num = hidNum.Text.ToString().Trim();
        if (cardStr != "" && num != "")
        {
            decimal numValue;
            if (!decimal.TryParse(num, out numValue))
            {
                Alert("需输入相应的积分奖励值！", this.Page);
                return;
            }
            // Selected ids outside the operator's managed cards are silently dropped. The save
            // fails with an alert only if none remain.
            cardStr = GetManagedCardIds(cardStr);
            if (cardStr == "")
            {
                Alert("该账号只能操作当前权限范围内的会员，请检查选择的会员信息！", this.Page);
                return;
            }
            string mess = "";
            bool isImprtSaveScorce = _bll.SaveBathScoreEncourage(cardStr, num, BasePage.GVar.OperId, BasePage.GVar.LoginBranchNo, ref mess);

            DateTime start_dt = DateTime.Now;
            // The save counts as successful only if UpdateVipDate also changes at least one row.
            bool res = this._bll.UpdateVipDate(cardStr, start_dt) > 0;
            isImprtSaveScorce = isImprtSaveScorce && res;




            if (isImprtSaveScorce)
            {
                Alert("批量积分奖励保存成功！", this.Page);
                this.btnQuery_Click(null, null);
                return;
            }
            else
            {
                Alert("批量积分奖励保存失败:"+mess, this.Page);
                return;
            }

        }
    }
    /// <summary>
    /// Splits the comma list and trims each id. It drops empty ids, ids not in the managed set, and
    /// repeats, keeping first-seen order. For example, "A, B,,A,Z" with managed {A, B} gives "A,B".
    /// An empty managed list gives an empty string.
    /// </summary>
    private string GetManagedCardIds(string cardStr)
    {
        List<CardImportDto> managed = GetCardBysysAll();
        if (managed == null || managed.Count == 0)
        {
            return string.Empty;
        }
        HashSet<string> ids = new HashSet<string>(managed.Select(c => c.card_id));
        return string.Join(",", cardStr.Split(',').Select(s => s.Trim()).Where(s => s != "" && ids.Contains(s)).Distinct());
    }
    #endregion 奖励积分列表

  

  
    #region 核销

    /// <summary>
    /// 查询列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Clears the pending selection and reward value and returns to the first page before the
        // grid reloads.
        this.hidVipSheet_No.Text = "";
        hidNum.Text = "";
        gvVip.CurrentPageIndex = 0;
        gvVip.DataTableBing();
    }

    /// <summary>
    /// 绑定列表
    /// </summary>
    protected void gvVip_Bind()
    {
        // Throws if the menuId query value is absent, because Trim is called on null.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvVip);
        var pagingModel = ColumnsSetting.GetPagingModel(gvVip);
        pagingModel = VipDataBind(pagingModel);
        ColumnsSetting.SetPagingModel(pagingModel, gvVip);
    }

    /// <summary>
    /// Collects the filters from the query controls and the login context, then passes them with
    /// the paging model to the BLL and returns its result. Each optional numeric filter is used
    /// only when its checkbox is both checked and enabled; otherwise an empty string is passed.
    /// </summary>
    public PagingBase VipDataBind(PagingBase pageModel)
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        base.GetDataGrantConditions(ref conditions);
        string card_type_id = txtCardType.objNo.Text.ToString().Trim();
        string card_id = txtCardId.Text.ToString().Trim();


        string SYJF = "";
        string XFJED = "";
        string XFJEX = "";

        if (chkSYJF.Checked && chkSYJF.Enabled == true)
        {
            SYJF = txtSYJF.Text.ToString().Trim();
        }

        if (chkXFJED.Checked && chkXFJED.Enabled == true)
        {
            XFJED = txtXFJED.Text.ToString().Trim();
        }
        if (chkXFJEX.Checked && chkXFJEX.Enabled == true)
        {
            XFJEX = txtXFJEX.Text.ToString().Trim();
        }

        string branchNo = this.txtBranch.objNo.Text.ToString().Trim();

        bool isAreaOper = GVar.IsAreaOper;
        string parentid = GVar.CBranchAearNo;
        // The indexer overwrites any value that GetDataGrantConditions already set for these two
        // keys. The three Add calls throw ArgumentException if their keys are already present.
        conditions["currentBranchTradeType"] = BasePage.GVar.TradeType;
        conditions["isVipOnly"] = BasePage.GVar.IsVipOnly;
        conditions.Add("oper_id", BasePage.GVar.OperId);
        conditions.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
        conditions.Add("sale_id", BasePage.GVar.Sale_id);
        this.hidVipSheet_No.Text = "";
        // Card_Ids is already a quoted list and takes priority. A typed single id is quoted with
        // inner quotes doubled, so O'N becomes 'O''N'.
        if (!string.IsNullOrEmpty(Card_Ids))
        {
            card_id = Card_Ids;
        }
        else if (!string.IsNullOrEmpty(card_id))
        {
            card_id = "'" + card_id.Replace("'", "''") + "'";
        }

        pageModel = _bll.GetBathScoreEncourageByCardIdsVipInfo(pageModel, branchNo,
           card_type_id, card_id, SYJF, XFJED, XFJEX,
           conditions, isAreaOper, parentid, VipManageByArea, BasePage.GVar.LoginBranchNo
          );

        return pageModel;
    }
    /// <summary>
    /// 设置列显示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        BasePage.OpenColumnsSettingWindow(menuId, 1, BasePage.GVar.OperId, gvVip, this.Page, btnQuery.ClientID, null);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing is refused when the grid has no rows.
        if (gvVip.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // Demo or dongle-less installs may print only when the print_demo_use system value is "1".
        if ((GVar.IsDemo || GVar.IsNoneDog) && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
            return;
        }
        #region 打印相关

        CommReport rPrint = new CommReport();
        string menuID = Request.QueryString["MenuId"].ToString();
        string rptName = "BasicCode";

        Microsoft.Reporting.WebForms.ReportParameter p1 = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter p2 = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuID).Trim());

        string qrytime = @"";

        Microsoft.Reporting.WebForms.ReportParameter p3 = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", qrytime);
        
        Microsoft.Reporting.WebForms.ReportParameter[] param = new Microsoft.Reporting.WebForms.ReportParameter[] { p1, p2, p3 };

        PagingBase pageModel = new PagingBase();
        // This model, with GeAllData set, goes through the same VipDataBind filters, and its
        // ResultDt becomes the report data.
        pageModel.GeAllData = true;

        rPrint.menuId = menuID;
        rPrint.listDf = gvVip.Columns;
        rPrint.rptParam = param;
        rPrint.dtdata = VipDataBind(pageModel).ResultDt;

        // The report object is handed over through the session key pintQryData, and the script
        // then opens ReportShow.aspx in a new window. menuId is URL-encoded and then
        // JavaScript-encoded because it sits inside a script string literal.
        Session["pintQryData"] = rPrint;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + rptName + "&menuId=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(menuID)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);

        #endregion


    }
    
    #endregion
}
/// <summary>
/// Row shape for both the managed-card query and the imported sheet. Its property names match the
/// query's column names card_id and now_acc_num.
/// </summary>
public class CardImportDto
{
    public CardImportDto() { }
    public string card_id { get; set; }
    public decimal now_acc_num { get; set; }
}
