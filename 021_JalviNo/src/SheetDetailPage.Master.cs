/*
 * Drives an editable document page (a "sheet") whose item grid lives in a content page: the
 * content page must set SheetModel and expose a GridViewEx named gvStandard, and this master
 * handles loading, saving, approving, deleting, stopping, agreeing, item entry, import, export and
 * printing. The sheet model is kept in ViewState and the workflow state in a hidden text box, so
 * both survive postbacks. Every state change goes through CurSheetState and then ControlState,
 * which sets the master toolbar and then calls the content page's own ISheetPage.ControlState.
 * Toolbar buttons and client script post a command name that ExecFunc turns into one operation,
 * and most operations report back through a retMsg string or BasePage.Alert. Grid edits are
 * written back through gvSheet_PageDataUpdate before any step that rereads or replaces the grid
 * rows, and OnPreRender copies the sheet keys into hidden fields for the browser script.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common; 
using System.Collections.Generic;
using System.Text;
using System.Linq;
using EVMETOR.WebControl;
using PriceGrantType = EVMETOR.WebControl.PriceGrantType;
using System.IO;
using JalviNo.CalteNo.Common;
using System.Reflection;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Contract;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_SheetDetailPage : System.Web.UI.MasterPage
{
    /// <summary>
    /// Shared business object for every sheet call on this page. Many of its methods leave their
    /// result text in AlterMessage, so callers read that property right after the call it belongs
    /// to. SheetBll hands the same instance to content pages.
    /// </summary>
    EVMETOR.ISHOP4.BLL.SheetManageBLL _commSheetBll = new EVMETOR.ISHOP4.BLL.SheetManageBLL();

    EVMETOR.Common.SIFunctions _comFun = new SIFunctions();

    /// <summary>
    /// Used by GetRunFm both to look for another unapproved settlement sheet and to generate
    /// settlement rows through InsertFM.
    /// </summary>
    private FMRecpayMasterBll _fmBll = new FMRecpayMasterBll();

    #region 属性

    /// <summary>
    /// 当前单据模型
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.SheetBase SheetModel
    {
        // Kept in ViewState, so the object must be serializable and survives postbacks. It is null
        // until the content page assigns it, and Page_Load throws in that case.
        get { return (EVMETOR.ISHOP4.MODEL.SheetBase)ViewState["SheetModel"]; }
        set { ViewState["SheetModel"] = value; }
    }

    /// <summary>
    /// 当前表单状态
    /// </summary>
    public EVMETOR.Common.SheetState CurSheetState
    {
        // Reads the state code from the hidden text box: "1" Saving, "2" Approved, "3" Agreeing,
        // "4" Agreed, "6" Approving, "7" Agreed1. Any other text, including "0", "5" or an empty
        // box on the first request, reads as Default.
        get
        {
            if (hidSheetState.Text == "1")
            {
                return EVMETOR.Common.SheetState.Saving;
            }
            if (hidSheetState.Text == "2")
            {
                return EVMETOR.Common.SheetState.Approved;
            }
            if (hidSheetState.Text == "3")
            {
                return EVMETOR.Common.SheetState.Agreeing;
            }
            if (hidSheetState.Text == "4")
            {
                return EVMETOR.Common.SheetState.Agreed;
            }
            if (hidSheetState.Text == "6")
            {
                return EVMETOR.Common.SheetState.Approving;
            }
            if (hidSheetState.Text == "7")
            {
                return EVMETOR.Common.SheetState.Agreed1;
            }
            return EVMETOR.Common.SheetState.Default;
        }
        // Writes the code the getter reads back, so Approving is stored as "6" and then read back
        // as Approving. Default and any state not listed are stored as "0". The box is posted with
        // the form, which carries the state across requests.
        set
        {
            if (value == EVMETOR.Common.SheetState.Saving)
            {
                hidSheetState.Text = "1";
            }
            else if (value == EVMETOR.Common.SheetState.Approved)
            {
                hidSheetState.Text = "2";
            }
            else if (value == EVMETOR.Common.SheetState.Agreeing)
            {
                hidSheetState.Text = "3";
            }
            else if (value == EVMETOR.Common.SheetState.Agreed)
            {
                hidSheetState.Text = "4";
            }
            else if (value == EVMETOR.Common.SheetState.Approving)
            {
                hidSheetState.Text = "6";
            }
            else if (value == EVMETOR.Common.SheetState.Agreed1)
            {
                hidSheetState.Text = "7";
            }
            else
            {
                hidSheetState.Text = "0";
            }
        }
    }

    /// <summary>
    /// 单据操作对象
    /// </summary>
    public EVMETOR.ISHOP4.BLL.SheetManageBLL SheetBll
    {
        // Returns the same instance the master uses, so a message left in AlterMessage by a
        // content page call is visible here, and the reverse.
        get { return _commSheetBll; }
    }

    /// <summary>
    /// 单据是否发生修改
    /// </summary>
    public bool IsChage
    {
        // The flag lives in a hidden text box as "1" or "0". Only a trimmed "1" reads true, so an
        // empty box means unchanged.
        get
        {
            if (hidIsChange.Text.Trim() == "1")
                return true;
            else
                return false;
        }
        // Set true after grid edits, item selection, scans and failed master checks. Cleared after
        // a successful save and after settlement rows are generated.
        set
        {
            if (value == true)
                hidIsChange.Text = "1";
            else
                hidIsChange.Text = "0";
        }
    }
    #endregion

    //页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // The order matters: register Ajax methods, check the model, apply the state to the
        // controls, attach the grid handlers, do first-request setup, make sure a temp sheet
        // number exists, then run any command posted by script.
        try
        {
            // Registers this master type so methods marked AjaxMethod (DeleteTempSheet1 and
            // IsApprove) can be called from browser script.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_SheetDetailPage), this.Page);

            // The content page must assign SheetModel before the master's Page_Load runs.
            // Otherwise this throws, and the catch below records the message.
            if (SheetModel == null)
            {
                throw new Exception("子页数据无设置！");
            }

            // Runs on every request, before any binding, so button states and grid editability
            // follow the state code posted in the hidden field.
            ControlState(CurSheetState);
                       
            // Event subscriptions are not kept between requests, so the three grid handlers are
            // attached again on every load.
            GridViewEx gvSheet = GetGridViewEx();
            gvSheet.Bind += new EVMETOR.WebControl.GridViewEx.BindEventHandler(gvSheet_Bind);
            gvSheet.PageDataUpdate += new GridViewEx.PageDataUpdateEventHandler(gvSheet_PageDataUpdate);
            gvSheet.RowDataBound += new GridViewRowEventHandler(gvSheet_RowDataBound);

            if (!Page.IsPostBack)
            {
                // The quantity box used by ScanInsert is editable only when the system setting
                // sheet_num_edit is exactly "1".
                txtQty.Enabled = PubClass.GetSystemValue("sheet_num_edit").Equals("1");

                //如果目前单据是新增,且检测到已经存在操作日期大于系统时间的,则提示
                if (this.CurSheetState == SheetState.Default && PubClass.GetSystemValue("sheet_change_time").Trim() != "1")
                {
                    // Checked only on a new sheet and only when sheet_change_time is not "1". If
                    // any sheet of this type already has an operation date later than now, the
                    // client function GoToSheetQurey is called with a warning.
                    if (_commSheetBll.CheckSheetOperDate(this.SheetModel.TransNO, System.DateTime.Now))
                    {
                        //已经存在操作日期大于系统时间的
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "GoToSheetQurey", "GoToSheetQurey('检测到已经存在操作日期大于当前系统时间的单据，请修改系统时间再操作！');", true);
                    }
                }
            }

            // A temp sheet number is set only while TempSheetNo is empty, and never in the
            // Approved, Agreed or Agreeing states. Because the model sits in ViewState, later
            // postbacks keep the number given here.
            if (CurSheetState != SheetState.Approved
                && CurSheetState != SheetState.Agreed
                && CurSheetState != SheetState.Agreeing
                && string.IsNullOrEmpty(SheetModel.TempSheetNo))
            {
                // A new sheet reuses a non-empty TEMP_SHEET_NO from the query string. Otherwise
                // CommonBLL builds a number from the transaction code and the operator id.
                if (CurSheetState == SheetState.Default && EVMETOR.Common.SIString.TryStr(this.Request.QueryString["TEMP_SHEET_NO"]).Trim() != string.Empty)
                    SheetModel.TempSheetNo = EVMETOR.Common.SIString.TryStr(this.Request.QueryString["TEMP_SHEET_NO"]).Trim();
                else
                    SheetModel.TempSheetNo = CommonBLL.GetTempSheetNo(SheetModel.TransNO, BasePage.GVar.OperId);
                // For a sheet already stored (Saving, Approving, Agreed1), InsertTemp is called
                // with the type, the new temp number and the real number. DX and LY are excluded,
                // which matches gvSheet_Bind reading those two types by SheetNo while in Saving.
                if (CurSheetState == SheetState.Saving || CurSheetState == SheetState.Approving || CurSheetState == SheetState.Agreed1)
                {
                    if (SheetModel.TransNO != ("DX") && SheetModel.TransNO != ("LY"))
                    {
                        _commSheetBll.InsertTemp(SheetModel.TransNO, SheetModel.TempSheetNo, SheetModel.SheetNo);
                    }
                }
            }

            if (Page.IsPostBack == false)
            {
                // The title comes from the menu name with "&nbsp;" removed. The menuId and general
                // query values must be present on the first request, because Trim on a missing
                // value throws.
                spTitle.InnerText = EVMETOR.ISHOP4.BLL.PubClass.GetBaseName(this.Request.QueryString["menuId"].Trim(), EVMETOR.Common.BaseType.FrmMenu).Replace("&nbsp;", "");
                
                // No SHEET_NO in the query string means a new sheet: the state is forced to
                // Default and the date and operator boxes are filled with now and the current
                // operator name.
                if (string.IsNullOrEmpty(this.Request.QueryString["SHEET_NO"]))
                {
                    CurSheetState = EVMETOR.Common.SheetState.Default;
                    txtOperDate.Text = EVMETOR.ISHOP4.BLL.PubClass.FormatDate(System.DateTime.Now.ToString());
                    txtOperID.Text = BasePage.GVar.OperName;
                }

                // Return and new-sheet URLs come from the transaction code. For example, TransNO
                // "PI" with menuId 12 and general 1 gives "PISheetQuery.aspx?menuId=12&general=1",
                // and "PISheet.aspx?...&SHEET_NO=..." for a new sheet.
                if (SheetModel.TransNO.Trim() != ("DX")) //对账单和联营扣款 已经在字段上面做了要求必填了，在这里就不加上对起始结束日期的要求了
                {
                    this.hidReturnUrl.Text = SheetModel.TransNO.Trim() + "SheetQuery.aspx?menuId=" + this.Request.QueryString["menuId"].Trim() + "&general=" + this.Request.QueryString["general"].Trim();
                    this.hidNewUrl.Text = SheetModel.TransNO.Trim() + "Sheet.aspx?menuId=" + this.Request.QueryString["menuId"].Trim() + "&SHEET_NO=&general=" + this.Request.QueryString["general"].Trim();
                }
                else
                {
                    // DX reuses the LY query and entry pages, with TransNo=DX added so those pages
                    // know the type.
                    this.hidReturnUrl.Text = "LYSheetQuery.aspx?menuId=" + this.Request.QueryString["menuId"].Trim() + "&general=" + this.Request.QueryString["general"].Trim() + "&TransNo=DX"; ;
                    this.hidNewUrl.Text = "LYSheet.aspx?menuId=" + this.Request.QueryString["menuId"].Trim() + "&SHEET_NO=&general=" + this.Request.QueryString["general"].Trim() + "&TransNo=DX"; ;
                }

                // A yyyyMMddHHmmssfff stamp is appended, so each generated URL is different on
                // every first load.
                hidReturnUrl.Text += "&T=" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                hidNewUrl.Text += "&T=" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                #region 列设定操作
                // When the content page has gvStandard, default column settings are written for
                // this menu, table id 2 and operator. GetSettings, CheckSettings and the print
                // setup use the same table id 2.
                ContentPlaceHolder detailContentPlace = this.CHPSheetDetail as ContentPlaceHolder;
                if (detailContentPlace.FindControl("gvStandard") != null)
                {
                    GridViewEx gvSheet1 = detailContentPlace.FindControl("gvStandard") as GridViewEx;
                    ColumnsSetting.DefaultSettings(this.Request["menuId"].Trim(), 2, BasePage.GVar.OperId, gvSheet1);
                }
                #endregion
                // The first binding happens only on the first request. Later requests rebind
                // explicitly after edits, saves, scans and approvals.
                gvSheet.DataTableBing();
                // Button visibility by sheet type is applied once here. UploadAndImportFile
                // applies it again after every import, because the import path can leave controls
                // changed.
                ShowAndHideControls();
            }

            // Client script can run any ExecFunc command by posting back with target
            // "ctl00_btnSet" and the command name as the argument, for example "GridDataBing".
            string eventTarget = this.Request.Params.Get("__EVENTTARGET");
            string eventArgument = this.Request.Params.Get("__EVENTARGUMENT");
            if (eventTarget == "ctl00_btnSet"
                && !string.IsNullOrEmpty(eventArgument))
            {
                ExecFunc(eventArgument);
            }

            // Grids with a root header get script that sizes the detail div and keeps the header
            // row in view.
            if (gvSheet.IsRootHeader)
            {
                BasePage.RegisterJs2("divHegith",
                                   "SetDivHegith(3,'SheetBasic','SheetDetailDiv');",
                                 this.Page);
                BasePage.RegisterJs2("",
                                  "SetHeader('div_RootHeader','ctl00_CHPSheetDetail_gvStandard', 'SheetDetailDiv')",
                                this.Page);
            }

            // hidCopy is set to "1" only when sheet_on_copy is "1". Otherwise it keeps whatever
            // value it already had.
            if (PubClass.GetSystemValue("sheet_on_copy", "0") == "1")
                hidCopy.Text = "1";

            // Font size for the client comes from sheet_font_size, with "13" when the setting is
            // absent.
            this.hidFontSize.Text = PubClass.GetSystemValue("sheet_font_size", "13");

            //隐藏报表打印按钮
            this.btnDesignPrint.Visible = false;
                       
        }
        catch (Exception err)
        {
            // The message is stored in application state, which every user shares, and the
            // exception is rethrown so the request still fails.
            this.Application["exError"] = err.Message;
            throw err;

        }
    }

   //根据单据类型控制按钮显示或隐藏
    private void ShowAndHideControls()
    {
        //扫描按钮按单据类型控制
        string sheetTypeScan = "PI/PO/RI/DY/SO/SS/RO/CR/AP/DO/DI/OO/IO";
        // This is a plain substring search in a slash-separated list, so "PI" is found and the
        // scan button stays. Any code that appears as a substring of the list also passes, for
        // example "I/".
        if (sheetTypeScan.IndexOf( SheetModel.TransNO.Trim().ToUpper()) < 0)
            this.btnScan.Visible = false;

        //针对导入模板按钮只有批发、进货、退货、报溢、报损、调拨、保养类型的单据才可以导入和导出
        string sheetTypeI = "AI/AO/AZ/CP/DP/CS/DX/LY/FC/FG/JK/LY/NG/PB/PD/RC/HB/RP/ZP/FL";
        // Unlike the scan check, TransNO is not trimmed or uppercased here. Types in this list
        // lose import and export, both as server controls and as the client elements hidden by the
        // registered script.
        if (sheetTypeI.IndexOf(SheetModel.TransNO) >= 0)   //这些类型的单据不可以导入与导出
        {
            this.btnImport.Visible = false; //导入
            this.ImgExport.Visible = false; //导出
            BasePage.RegisterJs(@"
                   document.getElementById('import_itemno').style.display='none';
                   document.getElementById('export_itemno').style.display='none';
                                ", this.Page);
        }
        else
        {
            this.btnImport.Visible = true; //导入
            // The status label was already set by ControlState in Page_Load, so an approved sheet
            // hides import again even though its type allows it.
            if (this.lblchkStatus.Text == "已审核")
            {
                this.btnImport.Visible = false; //导入
            }
            this.ImgExport.Visible = true; //导出
            BasePage.RegisterJs(@"
                    document.getElementById('import_itemno').style.display='';
                    document.getElementById('export_itemno').style.display='';
                                ", this.Page);
        }

        //最后按单据类型控制相关按钮不可操作
        if (SheetModel.TransNO == "PI")
        {
            // Each of PI, RO, SO and RI can be locked to an order or an earlier sheet through its
            // own system setting (must_order, rtn_by_sheet, ws_by_order, ws_back_by_order). When
            // that setting is "1", the item picker, page insert and import are disabled and a
            // reason is shown as a tooltip.
            if (PubClass.GetSystemValue("must_order").Trim() == "1")             //按订单收货
            {
                btnItems.Disabled = true;
                btnItems.Attributes.Add("Title", "按采购订单收货，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按采购订单收货，不允许增加页！";
                this.ImgDeleteRow.Enabled = false;
                this.ImgDeleteRow.ToolTip = "按采购订单收货，不允许删除商品！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按采购订单收货，不允许导入商品！";
            }
        }
        else if (SheetModel.TransNO == "RO")     //按单退货
        {
            if (PubClass.GetSystemValue("rtn_by_sheet").Trim() == "1")
            {
                btnItems.Disabled = true;
                btnItems.Attributes.Add("Title", "按采购收货单退货，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按采购收货单退货，不允许增加页！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按采购收货单退货，不允许导入商品！";
            }
        }
        else if (SheetModel.TransNO == "SO")       //按单销售
        {
            // Only the SO lock also disables the scan button. Only the PI lock also disables row
            // deletion.
            if (PubClass.GetSystemValue("ws_by_order").Trim() == "1")
            {
                btnItems.Disabled = true;
                btnItems.Attributes.Add("Title", "按批发订单销售，不允许增加商品！");
                btnScan.Disabled = true;
                btnScan.Attributes.Add("Title", "按批发订单销售，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按批发订单销售，不允许增加页！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按批发订单销售，不允许导入商品！";
            }
        }
        else if (SheetModel.TransNO == "RI")    //按单退货
        {
            if (PubClass.GetSystemValue("ws_back_by_order").Trim() == "1")
            {
                btnItems.Disabled = true;
                btnItems.Attributes.Add("Title", "按批发销售单退货，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按批发销售单退货，不允许增加页！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按批发销售单退货，不允许导入商品！";
            }
        }

        // With ComPage=1 in the query string, import and export are hidden regardless of type.
        // MasterControlState disables most buttons for the same flag.
        if (this.Request.QueryString["ComPage"] != null && this.Request.QueryString["ComPage"].ToString() == "1")
        {
            this.btnImport.Visible = false; //导入
            this.ImgExport.Visible = false; //导出
            // The script is wrapped in try/catch, so an element missing from the page does not
            // stop the rest of the script.
            BasePage.RegisterJs(@"try{
                   document.getElementById('import_itemno').style.display='none';
                   document.getElementById('export_itemno').style.display='none';
                   document.getElementById('import_details').style.display='none';
                   document.getElementById('export_details').style.display='none';}catch(e){}
                                ", this.Page);
        }
    }

    //控件加载前的设置………………
    protected override void OnPreRender(EventArgs e)
    {
        // Throws when the content page has no gvStandard, so every render needs the grid.
        GridViewEx gvSheet = GetGridViewEx();

        // Key numbers are copied into hidden fields on every render, so browser script reads
        // current values. The item-select popup reads ctl00_hidTransNO, for instance. Null values
        // become empty strings.
        if (SheetModel == null)
        {
            this.hidSheetNo.Text = string.Empty;
            this.hidTempSheetNo.Text = string.Empty;
            this.hidTransNO.Text = string.Empty;
        }
        else
        {
            if (SheetModel.SheetNo == null)
                this.hidSheetNo.Text = string.Empty;
            else
                this.hidSheetNo.Text = SheetModel.SheetNo;

            if (SheetModel.TempSheetNo == null)
                this.hidTempSheetNo.Text = string.Empty;
            else
                this.hidTempSheetNo.Text = SheetModel.TempSheetNo;

            if (SheetModel.TransNO == null)
                this.hidTransNO.Text = string.Empty;
            else
                this.hidTransNO.Text = SheetModel.TransNO;
        }

        // Edits recorded by the grid are added to the page-level flag before rendering. The flag
        // is never cleared here.
        if (gvSheet.IsChange == true)
        {
            this.IsChage = true;
        }

        // A new sheet passes an empty number, and DispalySheetNo then returns without touching
        // txtSheetNo, so the box keeps whatever it already showed.
        if (CurSheetState == SheetState.Default)
        {
            DispalySheetNo(string.Empty);
        }
        else
        {
            DispalySheetNo(SheetModel.SheetNo);
        }

        // The base OnPreRender runs last, after the hidden fields and the sheet number box are
        // filled.
        base.OnPreRender(e);
    }

    #region GridView of 1 ………………
    //数据绑定
    protected void gvSheet_Bind()
    {
        // Picks the number used to read detail rows. Default and Saving read the temp copy, while
        // other states read the stored sheet number.
        GridViewEx gvSheet = GetGridViewEx();

        string sheetNo = string.Empty;
        string checkNo = string.Empty;

        //按条件读出的单据数据
        switch (CurSheetState)
        {
            // In Default and Saving, PD reads by SheetNo, and CR reads by the temp number joined
            // to the check number, for example temp "T01" and check "C9" give "T01|C9". All other
            // types read by TempSheetNo.
            case SheetState.Default:
            case SheetState.Saving:
                if (SheetModel.TransNO.Equals("PD"))
                {
                    sheetNo = SheetModel.SheetNo;
                }
                else if (SheetModel.TransNO.Equals("CR"))
                {
                    checkNo = SheetModel.CheckNo;
                    sheetNo = SheetModel.TempSheetNo;
                    sheetNo = sheetNo + "|" + checkNo;
                }
                else
                {
                    sheetNo = SheetModel.TempSheetNo;
                }
                // Saving DX and LY sheets read by SheetNo instead, matching Page_Load, which skips
                // InsertTemp for these two types.
                if (CurSheetState == SheetState.Saving)
                {
                    if (SheetModel.TransNO.Equals("DX") || SheetModel.TransNO.Equals("LY"))
                        sheetNo = SheetModel.SheetNo;
                }
                break;
            case SheetState.Approved:
                sheetNo = SheetModel.SheetNo;
                break;
            default:
                sheetNo = SheetModel.SheetNo;
                break;
        }
        //分页单据 非新增时显示所有数据
        int recordCount;
        // For RP, CP, DP and ZP outside the Default state, the page size becomes the stored row
        // count, so all lines fit on one page. A count of 0 leaves the page size alone. The enum
        // states are compared through their names as strings.
        if (("RP/CP/DP/ZP/".Contains(SheetModel.TransNO.Trim().ToUpper() + "/")) && Convert.ToString(this.CurSheetState) != Convert.ToString(EVMETOR.Common.SheetState.Default))
        {
            recordCount = CommonBLL.SheetDetailCount(SheetModel.TransNO.Trim(), SheetModel.SheetNo);
            if (recordCount > 0)
            {
                gvSheet.PageSize = recordCount;
            }
        }

        // Column settings are applied to the grid before the paging model is taken from it. The
        // business layer then fills pagingSet, and SetPagingModel hands the results back to the
        // grid.
        ColumnsSetting.GetSettings(this.Request["menuId"].Trim(), 2, BasePage.GVar.OperId, gvSheet);

        PagingBase pagingSet = ColumnsSetting.GetPagingModel(gvSheet);

        // SO rows are read through the whole model, and PD rows through the CR reader with the
        // current data grant. Every other type reads by the transaction code and the number chosen
        // above.
        if (SheetModel.TransNO == ("SO"))
        {
            _commSheetBll.GetItemListSO(SheetModel.TransNO,
                SheetModel,
                pagingSet);

        }
        else if (SheetModel.TransNO == ("PD"))
        {
            _commSheetBll.GetItemListCR(SheetModel.TransNO,
                             sheetNo,
                             pagingSet, BasePage.CurDataGrant);
        }
        else
        {
            _commSheetBll.GetItemList(SheetModel.TransNO,
                           sheetNo,
                           pagingSet);
        }
        // For PX, a public parameterless SetGridPrice method on the content page is called through
        // reflection. A content page without that method makes GetMethod return null and the
        // Invoke call throw.
        if (SheetModel.TransNO.Trim() == "PX")
        {
            Type sheetDetailModle = CHPSheetDetail.Page.GetType();
            System.Reflection.MethodInfo setGridPriceMethod = sheetDetailModle.GetMethod("SetGridPrice");
            setGridPriceMethod.Invoke(CHPSheetDetail.Page, null);
        }
        // Must follow the fetch, because it moves the rows and counts the business layer put into
        // pagingSet back into the grid.
        ColumnsSetting.SetPagingModel(pagingSet, gvSheet);

        // PD registers initNotChecked after every bind so the client can set up its check boxes
        // again.
        if (SheetModel.TransNO.Equals("PD"))
        {
            BasePage.RegisterJs2("initNotChecked",
                            "initNotChecked();",
                            this.Page);
        }
    }

    //页面数据更新
    public bool gvSheet_PageDataUpdate(DataTable pageData)
    {
        // A false return tells the caller to stop, for example SelectItems or PageInsert. For
        // types other than PD, the current page rows go to PageUpdate only when the grid reports
        // edits.
        GridViewEx gvSheet = GetGridViewEx();

        // PD only marks the sheet as changed and reports success. Its rows are not sent to
        // PageUpdate here.
        if (SheetModel.TransNO.Equals("PD"))
        {
            IsChage = true;
            return true;
        }
        else
        {

            if (gvSheet.IsChange)
            {
                // A failed page update that leaves a message shows it and returns false. The grid
                // keeps its change flag, so the edits are offered again on the next attempt.
                if (!_commSheetBll.PageUpdate(SheetModel, pageData))
                {
                    if (_commSheetBll.AlterMessage != string.Empty)
                    {
                        BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                        return false;
                    }
                }

                // Cleared after the rows are written, so the same edits are not sent twice.
                gvSheet.IsChange = false;
            }
            // Set whenever this path completes for non-PD types, even if the grid had no edits, so
            // any page update counts as a change.
            this.IsChage = true;
        }
        return true;
    }
    #endregion

    #region GridView of 2 ………………
    //控制父页面前台显示………………
    #region gvSheet_RowDataBound
    //前台gvSheet事件触发函数………………
    protected void gvSheet_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        // Approved sheets get no item-picker wiring, since their grid is read-only.
        if (CurSheetState == SheetState.Approved)
        {
            return;
        }

        // Columns and cells are matched by index, so the grid's column collection must line up
        // with each row's cells.
        GridViewEx gvSheet = (GridViewEx)GetGridViewEx();

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            #region ITEM_NO
            string txtID = string.Empty;
            string txtItemNoValue = string.Empty;

            // Stops at the first cell that has no matching grid column. Only the item_no column of
            // type EditClickCellField is wired.
            for (int colIndex = 0; colIndex < e.Row.Cells.Count; colIndex++)
            {
                if (colIndex >= gvSheet.Columns.Count)
                    return;

                EVMETOR.WebControl.IDataField selectedColumn = (EVMETOR.WebControl.IDataField)gvSheet.Columns[colIndex] as EVMETOR.WebControl.IDataField;

                if (selectedColumn != null)
                {

                    //根据字段名取得该列　手工输入和选择弹出界面的事件…………
                    if (selectedColumn.ColName.ToLower() == "item_no" && gvSheet.Columns[colIndex] is EditClickCellField)
                    {
                        // The cell is expected to hold a TextBox as control 0 and a Button as
                        // control 1. The text box client id becomes the popup's target and gets
                        // focus back 300 ms after the popup opens.
                        txtID = e.Row.Cells[colIndex].Controls[0].ClientID;
                        txtItemNoValue = (e.Row.Cells[colIndex].Controls[0] as TextBox).Text.Trim();
                      
                        // Purchase types and SO/SS pass the supplier number read from the master
                        // field. CR passes the check range and class fields. Other types pass only
                        // the transaction code read from the hidden field that OnPreRender fills.
                        if (SheetModel.TransNO == "PO" || SheetModel.TransNO == "PI" || SheetModel.TransNO == "RO")
                        {
                            //采购
                            (e.Row.Cells[colIndex].Controls[1] as Button).Attributes.Add("onclick", @" PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&SupNo='+document.all.ctl00_CPHSheetMaster_txtSupcustNo_txtNO.value+'&TransNO='+document.all.ctl00_hidTransNO.value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + txtID + "');setTimeout(function(){TextFocus('" + txtID + "')},300);");

                        }
                        else if (SheetModel.TransNO == "CR")
                        {
                            //盘点
                            (e.Row.Cells[colIndex].Controls[1] as Button).Attributes.Add("onclick", @" PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&TransNO='+document.all.ctl00_hidTransNO.value+'&CheckRange=' + document.getElementById(""ctl00_CPHSheetMaster_txtCheckRange"").value + '&CheckClsBrand=' + document.getElementById(""ctl00_CPHSheetMaster_txtClsId"").value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + txtID + "');setTimeout(function(){TextFocus('" + txtID + "')},300);");
                        }
                        else if (SheetModel.TransNO == ("SO") || SheetModel.TransNO == ("SS"))
                        {
                            //批发
                            (e.Row.Cells[colIndex].Controls[1] as Button).Attributes.Add("onclick", @" PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&SupNo='+document.all.ctl00_CPHSheetMaster_txtSupcustNo_txtNO.value+'&TransNO='+document.all.ctl00_hidTransNO.value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + txtID + "');setTimeout(function(){TextFocus('" + txtID + "')},300);");
                        }
                        else
                        {
                            //其他
                            (e.Row.Cells[colIndex].Controls[1] as Button).Attributes.Add("onclick", @" PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&TransNO='+document.all.ctl00_hidTransNO.value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + txtID + "');setTimeout(function(){TextFocus('" + txtID + "')},300);");
                        }
                    }
                }
            }
            #endregion
        }
    }

    #endregion

    #endregion

    #region 页面事件………………
    //删除临时单据………………
    protected bool DeleteTempSheet()
    {

        // Removes the temp rows when there is a temp number, then always clears the number. The
        // next Page_Load in an allowed state will then create a new one.
        if (!string.IsNullOrEmpty(SheetModel.TempSheetNo))
        {
            _commSheetBll.DeleteTempSheet(SheetModel.TransNO, SheetModel.TempSheetNo);
        }
        SheetModel.TempSheetNo = string.Empty;
        return true;
    }

    /// <summary>
    /// Callable from browser script through the Ajax registration. Unlike DeleteTempSheet it checks
    /// for a null model, and it always returns true.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public bool DeleteTempSheet1()
    {
        //如果在没有保存状态退出页面
        if (SheetModel != null)
        {
            if (!string.IsNullOrEmpty(SheetModel.TempSheetNo))
            {
                _commSheetBll.DeleteTempSheet(SheetModel.TransNO, SheetModel.TempSheetNo);
            }
            SheetModel.TempSheetNo = string.Empty;
        }
        return true;
    }
    //保存单据前检测………………
    public bool SaveSheet(ref string retMsg)
    {
        // Returns false with a reason in retMsg, or true after Update succeeds. Checks run in a
        // fixed order: approval lock, settlement dates, type rules, selection and amount rules,
        // content page checks, flushing grid edits, master rules, stock, approval by another user,
        // then the write.
        try
        {
            // Cleared first so messages added later, such as a stock warning, can be joined to the
            // Update message with a line break.
            retMsg = string.Empty;

            #region 判断单据审核状态
            //单据保存前需先检查单据审核状态（状态为审核中的不允许修改）:
            if (SheetModel.TransNO == "FL")
            {
                // An FL sheet with any audit-flow row marked audited "1" is in approval and cannot
                // be changed. The rows are matched by sheet number.
                EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master flModel = (EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel;
                EvmetorRepository sheetNoRepo = new EvmetorRepository();
                var list = sheetNoRepo.t_au_sheet_auditflow.Any(e => e.sheet_no == flModel.sheet_no && e.is_audited == "1");
                if (list == true)
                {
                    retMsg = "单据审批中，不能修改！";
                    return false;
                }
            }
            #endregion
        
            // Stays true only for a first save (the Default state). The audit-flow rows near the
            // end are created only when it is true.
            bool isSave = true;

            GridViewEx gvSheet = GetGridViewEx();

            // The grid's data table is passed along or replaced by several steps below, so its row
            // order is expected to match gvSheet.Rows.
            DataTable pageData = gvSheet.DtSource;

            // The content page must implement ISheetPage. Its CheckBeforeUpdate decides PD saves
            // and runs for every other type before the write.
            ISheetPage detailForm = CHPSheetDetail.Page as ISheetPage;
            // DX and LY copy the state, start date, end date and supplier from master user
            // controls into the model. The date pickers share the inner control name txtBeginDate.
            if (SheetModel.TransNO.Equals("DX") || SheetModel.TransNO.Equals("LY"))
            {
                this.SheetModel.NowState = this.CurSheetState;
                UserControl txtSupcustNo = this.CPHSheetMaster.FindControl("txtSupcustNo") as UserControl;
                UserControl txtStartDate = this.CPHSheetMaster.FindControl("txtDate") as UserControl;
                UserControl txtEndDate = this.CPHSheetMaster.FindControl("txtDate2") as UserControl;
                HtmlInputText txtStart = null;
                HtmlInputText txtEnd = null;
                TextBox txtNo = null;

                // The end date control is found the same way below. The start and end texts are
                // also used for the hidCreateDate comparison further down.
                if (txtStartDate != null)
                {
                    txtStart = txtStartDate.FindControl("txtBeginDate") as HtmlInputText;


                    this.SheetModel.StartDate = txtStart.Value.Trim();
                }
                if (txtEndDate != null)
                {
                    txtEnd = txtEndDate.FindControl("txtBeginDate") as HtmlInputText;
                    this.SheetModel.EndDate = txtEnd.Value.Trim();
                }

                if (txtSupcustNo != null)
                {
                    txtNo = txtSupcustNo.FindControl("txtNO") as TextBox;
                    this.SheetModel.SupcustNo = txtNo.Text.Trim();


                }
                // GetRunFm records the period it generated rows for as "start_end". A non-empty
                // record that no longer equals the current dates means the amounts belong to
                // another period, so saving is refused.
                if (hidCreateDate.Text.Trim() != string.Empty && (hidCreateDate.Text.Trim() != (txtStart.Value.Trim() + "_" + txtEnd.Value.Trim())))
                {
                    retMsg = "结算的开始日期或结束日期已变更，请重新计算账款后再保存!";
                    return false;
                }
            }
        
            // PD returns the content page's check result at once, so none of the later steps,
            // including Update, run for PD in this method.
            if (SheetModel.TransNO.Equals("PD"))
            {
                return detailForm.CheckBeforeUpdate(CurSheetState, out retMsg);
            }
            else if (SheetModel.TransNO.Equals("NG"))
            {
                // NG needs its branch in supcust_no to be a joined branch.
                FMChargeMasterBll fmChareBll = new FMChargeMasterBll();
                if (!fmChareBll.IsJoinBranch(((EVMETOR.ISHOP4.MODEL.t_fm_charge_master)SheetModel).supcust_no))
                {
                    retMsg = "分店[" + ((EVMETOR.ISHOP4.MODEL.t_fm_charge_master)SheetModel).supcust_no + "]不存在或非加盟店!";
                    return false;
                }
            }
            else if (SheetModel.TransNO.Equals("ZP"))
            {
                // ZP needs a branch and a pay_way, the branch must be a joined branch, and no
                // other unapproved sheet of this type may exist for it. The other sheet's number
                // comes back through sheetNo for the message.
                FMChargeMasterBll fmChareBll = new FMChargeMasterBll();
                if (string.IsNullOrEmpty(((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no))
                {
                    retMsg = "分店不能为空!";
                    return false;
                }
                if (string.IsNullOrEmpty(((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).pay_way))
                {
                    retMsg = "收款方式不能为空!";
                    return false;
                }
                if (!fmChareBll.IsJoinBranch(((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no))
                {
                    retMsg = "分店[" + ((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no + "]不存在或非加盟店!";
                    return false;
                }
                FMRecpayMasterBll fmBll = new FMRecpayMasterBll();
                string sheetNo = "";
                if (fmBll.ExistsNotApproveSheet(((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no,((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel)).TransNO.Trim(), ((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel)).SheetNo, ref sheetNo))
                {
                    retMsg = "加盟店[" + ((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no + "]存在单号为[" + sheetNo + "]的未审核单据，请先审核此单据！";
                    return false;
                }
            }
            else if (SheetModel.TransNO.Equals("FL"))
            {
                // FL needs a customer that counts as a joined branch under kind "1" or kind "8".
                FMRecpayFlMasterBll fmBll = new FMRecpayFlMasterBll();
                EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master model = (EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel;

                if (string.IsNullOrEmpty(model.customer_no))
                {
                    retMsg = "分店不能为空!";
                    return false;
                }
                if (!fmBll.IsJoinBranch(model.customer_no, "1") && !fmBll.IsJoinBranch(model.customer_no, "8"))
                {
                    retMsg = "分店[" + model.customer_no + "]不是加盟店!";
                    return false;
                }
                // Dates are compared by day only: each value is formatted as yyyy-MM-dd and parsed
                // again, which drops the time. A begin at 18:00 and an end at 08:00 on the same
                // day give a difference of 0 days and pass.
                if (model.begin_date != null && model.end_date != null)
                {
                    if ((Convert.ToDateTime(((DateTime)model.begin_date).ToString("yyyy-MM-dd"))
                          - Convert.ToDateTime(((DateTime)model.end_date).ToString("yyyy-MM-dd"))).Days > 0)
                    {
                        retMsg = "开始日期不能大于结束日期！";
                        return false;
                    }
                }
                string sheetNo = "";
                // A period overlapping an earlier FL sheet for the same customer is refused.
                if (fmBll.ExistsNotFlSheet(model.customer_no, ((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel)).TransNO.Trim(), ((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel)).SheetNo, model.begin_date.ToString(), model.end_date.ToString(), ref sheetNo))
                {
                    retMsg = "时间段和原有记录时间有交叉" ;
                    return false;
                }
                // Every row whose total_amt is non-zero must also have a non-zero return_amt. Rows
                // with either field blank are skipped.
                foreach (DataRow row in gvSheet.DtSource.Rows)
                {
                    if (row["total_amt"].ToString().Trim() != "" && row["return_amt"].ToString().Trim() != "" && Convert.ToDecimal(row["total_amt"].ToString()) != 0 && Convert.ToDecimal(row["return_amt"].ToString()) == 0)
                    {
                        retMsg = "返利金额不能为0";
                        return false;
                    }
                
                }
            }
            else if (SheetModel.TransNO.Equals("RP"))
            {
                // RP checks for another unapproved sheet by the customer in supcust_no, and CP
                // below does the same by the supplier in sup_no.
                FMRecpayMasterBll fmBll = new FMRecpayMasterBll();
                string sheetNo = "";
                if (fmBll.ExistsNotApproveSheet(((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no,((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel)).TransNO.Trim(), ((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel)).SheetNo, ref sheetNo))
                {
                    retMsg = "客户[" + ((EVMETOR.ISHOP4.MODEL.t_fm_recpay_master)SheetModel).supcust_no + "]存在单号为[" + sheetNo + "]的未审核单据，请先审核此单据！";
                    return false;
                }
            }
            else if (SheetModel.TransNO.Equals("CP"))
            {
                FMRecpayMasterBll fmBll = new FMRecpayMasterBll();
                string sheetNo = "";
                if (fmBll.ExistsNotApproveSheet(((EVMETOR.ISHOP4.MODEL.t_fm_recpay_gx_master)SheetModel).sup_no,
                    ((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_gx_master)SheetModel)).TransNO.Trim(),
                    ((EVMETOR.ISHOP4.MODEL.SheetBase)((EVMETOR.ISHOP4.MODEL.t_fm_recpay_gx_master)SheetModel)).SheetNo, ref sheetNo))
                {
                    retMsg = "供应商[" + ((EVMETOR.ISHOP4.MODEL.t_fm_recpay_gx_master)SheetModel).sup_no + "]存在单号为[" + sheetNo + "]的未审核单据，请先审核此单据！";
                    return false;
                }
            }
            else if (SheetModel.TransNO.Equals("CR"))
            {
                // CR reads the check range, class names and brand number from the master controls.
                // If any of these controls is missing, the range stays empty and no row is
                // checked.
                HiddenField hidCheckRange = CPHSheetMaster.FindControl("txtCheckRange") as HiddenField;
                HtmlInputText txtClsName = CPHSheetMaster.FindControl("txtClsName") as HtmlInputText;
                UserControl txtCheckNO = CPHSheetMaster.FindControl("txtCheckNO") as UserControl;
                TextBox txtBrandNO = null;
                if (txtCheckNO != null)
                {
                    txtBrandNO = txtCheckNO.FindControl("txtNO") as TextBox;
                }
                string checkRangeVale = "";
                string brandNO = "";
                StringBuilder txtVal = new StringBuilder();
                if (hidCheckRange != null && txtClsName != null && txtBrandNO != null)
                {
                    brandNO = txtBrandNO.Text.Trim();
                    checkRangeVale = hidCheckRange.Value.Trim();
                    // The class names become a quoted list, for example "01,02" becomes
                    // "'01','02',", and the trailing comma is trimmed when the list is passed on.
                    string[] clsValueArr = txtClsName.Value.Trim().Split(',');
                    foreach (var item in clsValueArr)
                    {
                        txtVal.AppendFormat("'{0}',", item);
                    }
                }
                // Only ranges "2" and "3" check each grid item with CheckItemRange. A failure
                // shows the alert directly and returns false with retMsg still empty.
                if (checkRangeVale == "2" || checkRangeVale == "3")//柜组盘点及品牌盘点
                {
                    IMCheckMasterBll checkMstrBll = new IMCheckMasterBll();
                    for (int i = 0; i < gvSheet.Rows.Count; i++)
                    {
                        string refItemNo = ((System.Web.UI.WebControls.TextBox)gvSheet.Rows[i].Cells[gvSheet.GetColIndex("ITEM_NO")].Controls[0]).Text.Trim();
                        if (!string.IsNullOrEmpty(refItemNo))
                        {
                            if (!checkMstrBll.CheckItemRange(brandNO, refItemNo, checkRangeVale, txtVal.ToString().TrimEnd(',')))
                            {
                                BasePage.Alert("商品[" + refItemNo + "]不属于本次盘点范围，请检查！", this.Page);
                                return false;
                            }
                        }
                    }
                }
            }


            // A first save of RP, CP or ZP keeps only the rows whose selectSheet box is ticked,
            // and checks the amounts of those rows.
            if (CurSheetState == SheetState.Default)//如果是第一次保存
            {
                // Each flag starts true and turns false as soon as one selected voucher lacks that
                // prefix: isRP tracks "PB", isPB tracks "RC" and isHB tracks "HB". Each stays true
                // only if every selected voucher has that prefix.
                bool isRP = true;
                bool isPB = true;
                bool isHB = true;
                if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP") || SheetModel.TransNO.Equals("ZP"))
                {
                    for (int i = 0; i < gvSheet.Rows.Count; i++)
                    {
                        // sheet_amt is rewritten in the configured amount format before any row is
                        // read, so the sums below use the rounded values.
                        gvSheet.DtSource.Rows[i]["sheet_amt"] = EVMETOR.Common.SIString.TryDec(gvSheet.DtSource.Rows[i]["sheet_amt"]).ToString(BasePage.GVar.AmountFormat);
                    }
                    string sheetNos = "";
                    for (int i = 0; i < gvSheet.Rows.Count; i++)
                    {
                        CheckBox ck = ((CheckBox)gvSheet.Rows[i].Cells[0].FindControl("selectSheet"));
                        if (ck.Checked == true)
                        {
                            if (!gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim().StartsWith("PB"))
                                isRP = false;
                            if (!gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim().StartsWith("RC"))
                                isPB = false;
                            if (!gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim().StartsWith("HB"))
                                isHB = false;

                            // Builds a quoted list for DataTable.Select, for example
                            // "'PB01','RC02'". Selection is read from the grid rows while values
                            // are read from the data table at the same index.
                            if (sheetNos == "")
                                sheetNos = "'" + gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim() + "'";
                            else
                                sheetNos = sheetNos + ",'" + gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim() + "'";
                        }
                    }

                    // Saving is refused when no row is ticked.
                    if (sheetNos == "")
                    {
                        retMsg = "没有需要结算的信息，请检查!";
                        return false;
                    }
                    // The selected rows are copied into a clone of the table, so the original data
                    // table is not changed yet.
                    DataRow[] drs = gvSheet.DtSource.Select(" voucher_no in (" + sheetNos + ")");
                    DataTable dt = gvSheet.DtSource.Clone();
                    foreach (var item in drs)
                    {
                        dt.ImportRow(item);
                    }

                    decimal saleAmt = 0, otherAmt = 0;
                    bool hasValue = false;
                    bool isHasHBPBRC = false;
                    decimal rpAmt = 0, hbpbrcAmt = 0;
                    string TransNO = string.Empty;
                    // rpAmt sums non-zero sheet_amt values, and for RP and CP hbpbrcAmt sums
                    // non-zero other_amt values. A value that does not parse counts as 0, and
                    // voucher numbers must be at least two characters long.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        decimal.TryParse(dt.Rows[i]["sheet_amt"].ToString(), out saleAmt);
                        TransNO = dt.Rows[i]["voucher_no"].ToString();
                        // isHasHBPBRC becomes true when any selected voucher starts with HB, PB or
                        // RC.
                        if (TransNO.Substring(0, 2).Equals("HB") || TransNO.Substring(0, 2).Equals("PB") || TransNO.Substring(0, 2).Equals("RC"))
                            isHasHBPBRC = true;
                        if (saleAmt != 0)
                        {
                            hasValue = true;
                            rpAmt += saleAmt;
                        }
                        if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP"))
                        {
                            decimal.TryParse(dt.Rows[i]["other_amt"].ToString(), out otherAmt);
                            if (otherAmt != 0)
                            {
                                hasValue = true;
                                hbpbrcAmt += otherAmt;
                            }
                        }
                    }
                    if (hasValue && isHasHBPBRC!=false)
                    {
                        // Trace: selected "PB01" with 100 and "RC02" with -150 leave all three
                        // prefix flags false, rpAmt is -50, and the sheet is refused. If every
                        // selected voucher shared one of the prefixes, the negative total would
                        // pass.
                        if (!isRP && !isPB && !isHB && (hbpbrcAmt + rpAmt) < 0) 
                        {
                            retMsg = "当前预" + (SheetModel.TransNO.Equals("CP") ? "付" : "收") + "款的金额大于应" + (SheetModel.TransNO.Equals("CP") ? "付" : "收") + "金额，请检查并修改相关金额后再保存,否则可能会造成相关账款不平衡!";
                            return false;
                        }
                        // After passing, only the selected rows stay in the grid's data source,
                        // which is what later flushing and saving work with.
                        gvSheet.DtSource = dt;
                    }
                    else if (!hasValue && !isHasHBPBRC)
                    {
                        // With no non-zero amount and no HB, PB or RC voucher, the save is
                        // refused. No amount but such a voucher passes this point.
                        retMsg = "结算金额不能为零，请检查!";
                        return false;
                    }
                    //根据RP_CP_ZP是否为1来判断是否保留临时单据
                    if (PubClass.GetSystemValue("RP_CP_ZP", "0") != "1")
                    {
                        // Unless RP_CP_ZP is "1", the unselected rows are passed to DelTempSheet
                        // so they leave the temp sheet.
                        DataRow[] delDrs = gvSheet.DtSource.Select(" voucher_no not in (" + sheetNos + ")");
                        DataTable delDt = gvSheet.DtSource.Clone();
                        foreach (var item in delDrs)
                        {
                            delDt.ImportRow(item);
                        }
                        if (delDt.Rows.Count > 0)
                        {
                            FMRecpayMasterBll fmBLL = new FMRecpayMasterBll();
                            fmBLL.DelTempSheet(SheetModel.TempSheetNo, delDt);
                        }
                    }
                }
            }
            else
            {
                // Later saves clear isSave, so FL audit-flow rows are created only once, on the
                // first save.
                isSave = false;
                // Later saves of RP, CP and ZP repeat the selection and sum steps, with two
                // differences: any selection without a non-zero amount is refused, and the grid's
                // data source is not narrowed to the selected rows.
                if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP") || SheetModel.TransNO.Equals("ZP"))
                {
                    for (int i = 0; i < gvSheet.Rows.Count; i++)
                    {
                        gvSheet.DtSource.Rows[i]["sheet_amt"] = EVMETOR.Common.SIString.TryDec(gvSheet.DtSource.Rows[i]["sheet_amt"]).ToString(BasePage.GVar.AmountFormat);
                    }
                    string sheetNos = "";
                    bool isRP = true;
                    bool isPB = true;
                    bool isHB = true;
                    for (int i = 0; i < gvSheet.Rows.Count; i++)
                    {
                        CheckBox ck = ((CheckBox)gvSheet.Rows[i].Cells[0].FindControl("selectSheet"));
                        if (ck.Checked == true)
                        {
                            if (!gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim().StartsWith("PB"))
                                isRP = false;
                            if (!gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim().StartsWith("RC"))
                                isPB = false;
                            if (!gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim().StartsWith("HB"))
                                isHB = false;

                            if (sheetNos == "")
                                sheetNos = "'" + gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim() + "'";
                            else
                                sheetNos = sheetNos + ",'" + gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim() + "'";
                        }
                    }
                    if (sheetNos == "")
                    {
                        retMsg = "没有需要结算的信息，请检查!";
                        return false;
                    }
                    DataRow[] drs = gvSheet.DtSource.Select(" voucher_no in (" + sheetNos + ")");
                    DataTable dt = gvSheet.DtSource.Clone();
                    foreach (var item in drs)
                    {
                        dt.ImportRow(item);
                    }

                    decimal saleAmt = 0, otherAmt = 0;
                    bool hasValue = false;
                    bool isHasHBPBRC = false;
                    decimal rpAmt = 0, hbpbrcAmt = 0;
                    string TransNO = string.Empty;
                    foreach (DataRow row in dt.Rows)
                    {
                        decimal.TryParse(row["sheet_amt"].ToString(), out saleAmt);
                        TransNO = row["voucher_no"].ToString();
                        if (TransNO.Substring(0, 2).Equals("HB") || TransNO.Substring(0, 2).Equals("PB") || TransNO.Substring(0, 2).Equals("RC"))
                            isHasHBPBRC = true;
                        if (saleAmt != 0)
                        {
                            hasValue = true;
                            rpAmt += saleAmt;
                        }
                        if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP"))
                        {
                            decimal.TryParse(row["other_amt"].ToString(), out otherAmt);
                            if (otherAmt != 0)
                            {
                                hasValue = true;
                                hbpbrcAmt += otherAmt;
                            }
                        }
                    }

                    if (!hasValue)
                    {
                        retMsg = "结算金额不能为零，请检查!";
                        return false;
                    }
                    // Same negative-total rule as a first save, but it applies here only when an
                    // HB, PB or RC voucher is among the selected rows.
                    if (!isRP && !isPB && !isHB && (hbpbrcAmt + rpAmt) < 0) // 对账单中有预收冲应收，预付冲应付，入款冲应收，付款冲应付 才进行以下检验，检测当预收或预付的金额大于应收或应付时
                    {
                        if (isHasHBPBRC)
                        {
                            retMsg = "当前预" + (SheetModel.TransNO.Equals("CP") ? "付" : "收") + "款的金额大于应" + (SheetModel.TransNO.Equals("CP") ? "付" : "收") + "金额，请检查并修改相关金额后再保存,否则可能会造成相关账款不平衡!";
                            return false;
                        }
                    }
                     //根据RP_CP_ZP是否为1来判断是否保留临时单据
                    if (PubClass.GetSystemValue("RP_CP_ZP", "0") != "1")
                    {
                        DataRow[] delDrs = gvSheet.DtSource.Select(" voucher_no not in (" + sheetNos + ")");
                        DataTable delDt = gvSheet.DtSource.Clone();
                        foreach (var item in delDrs)
                        {
                            delDt.ImportRow(item);
                        }
                        if (delDt.Rows.Count > 0)
                        {
                            FMRecpayMasterBll fmBLL = new FMRecpayMasterBll();
                            fmBLL.DelTempSheet(SheetModel.TempSheetNo, delDt);
                        }
                    }
                }
            }
            // DP also needs at least one ticked row. The unticked rows are removed from the temp
            // sheet unless RP_CP_ZP is "1".
            if (SheetModel.TransNO.Equals("DP"))
            {
                string sheetNos = "";
                for (int i = 0; i < gvSheet.Rows.Count; i++)
                {
                    CheckBox ck = ((CheckBox)gvSheet.Rows[i].Cells[0].FindControl("selectSheet"));
                    if (ck.Checked == true)
                    {
                        if (sheetNos == "")
                            sheetNos = "'" + gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim() + "'";
                        else
                            sheetNos = sheetNos + ",'" + gvSheet.DtSource.Rows[i]["voucher_no"].ToString().Trim() + "'";
                    }
                }

                if (sheetNos == "")
                {
                    retMsg = "没有需要对账的信息，请检查!";
                    return false;
                }

                //根据RP_CP_ZP是否为1来判断是否保留临时单据
                if (PubClass.GetSystemValue("RP_CP_ZP", "0") != "1")
                {
                    DataRow[] drs1 = gvSheet.DtSource.Select(" voucher_no not in (" + sheetNos + ")");
                    DataTable dt1 = gvSheet.DtSource.Clone();
                    foreach (var item in drs1)
                    {
                        dt1.ImportRow(item);
                    }
                    if (dt1.Rows.Count > 0)
                    {
                        FMRecpayMasterBll fmBLL = new FMRecpayMasterBll();
                        fmBLL.DelTempSheet(SheetModel.TempSheetNo, dt1);
                    }
                }
            }


            // Runs for every type except PD. Its out parameter replaces retMsg, so the content
            // page decides the message at this point.
            if (!detailForm.CheckBeforeUpdate(CurSheetState, out retMsg))
            {
                return false;
            }

            // Pending grid edits are written before the master checks and Update, then the grid is
            // rebound from the stored rows.
            if (gvSheet.IsChange == true)
            {
                if (gvSheet_PageDataUpdate(gvSheet.DtSource))
                {
                    gvSheet.DataTableBing();
                    gvSheet.IsChange = false;
                    IsChage = true;
                }
                else
                {
                    return false;
                }
            }
            //判断主档数据的输入是否符合规则
            if (!_commSheetBll.CheckBeforeUpdate(SheetModel, CurSheetState))
            {
                // Master field rules come from the business layer. On failure its message is
                // returned and the page stays marked as changed.
                retMsg = _commSheetBll.AlterMessage;
                this.IsChage = true;
                return false;
            }
            #region 销售订单打印添加的逻辑修改
            // Stock check for outgoing types: all detail rows are compared with the stock of the
            // issuing branch, and the setting prompt_zero decides whether a shortage only warns or
            // blocks.
            if (SheetModel.TransNO == ("SO") || SheetModel.TransNO == ("RO") ||
                SheetModel.TransNO == ("DO") || SheetModel.TransNO == ("OO") || SheetModel.TransNO == ("IO"))
            {
                // The report object is only handed to the content page's PrintSheet. The content
                // page must implement ICommPrint.
                CommReport rpt = new CommReport();
                GridViewEx gvSheetTemp = GetGridViewEx();
                PagingBase pagingSet_Temp = ColumnsSetting.GetPagingModel(gvSheetTemp);
                pagingSet_Temp.GeAllData = true;
                // Rows are read by SheetNo, then by TempSheetNo. With neither number, or when the
                // fetch returns no rows, the grid's own data table is used.
                string itemSheet = SheetModel.SheetNo;
                if (itemSheet == null || itemSheet == "")
                    itemSheet = SheetModel.TempSheetNo;
                if (itemSheet == null || itemSheet == "")
                    pagingSet_Temp.ResultDt = gvSheetTemp.DtSource;
                else
                {
                    SheetBll.GetItemList(SheetModel.TransNO, itemSheet, pagingSet_Temp);
                    ICommPrint detailForm_Temp = CHPSheetDetail.Page as ICommPrint;
                    detailForm_Temp.PrintSheet(rpt);
                    if (pagingSet_Temp.ResultDt.Rows.Count == 0)
                        pagingSet_Temp.ResultDt = gvSheetTemp.DtSource;
                }
        
                string retMsgT = "0";
                decimal realNumT = 0.0M, retNumT = 0.0M;
                string BranchNo = "";
                // The branch comes from the model class of each type. OO only counts when db_no is
                // "-". With no branch, the check is skipped.
                if (SheetModel.TransNO == ("SO"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_wm_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == ("RO"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == ("DO") || SheetModel.TransNO == ("IO"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == ("OO") && ((EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel).db_no == ("-"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel).branch_no;
                }

                PMSheetMasterBll smBll = new PMSheetMasterBll();
                string orderItemNo = string.Empty;
                if (pagingSet_Temp.ResultDt != null && BranchNo != "")
                {
                    for (int i = 0; i < pagingSet_Temp.ResultDt.Rows.Count; i++)
                    {
                        if (pagingSet_Temp.ResultDt.Rows[i]["ITEM_NO"].ToString() != "")
                        {
                            string strId = pagingSet_Temp.ResultDt.Rows[i]["ITEM_NO"].ToString();
                            retMsgT = smBll.GetStockQtyByRO(strId, BranchNo);
                            retNumT = EVMETOR.Common.SIString.TryDec(retMsgT);
                            // REAL_QTY must parse as a decimal. Stock from GetStockQtyByRO goes
                            // through TryDec, and an item whose stock is below REAL_QTY is added
                            // to a comma list such as ",A,B".
                            realNumT = Decimal.Parse(pagingSet_Temp.ResultDt.Rows[i]["REAL_QTY"].ToString());
                            if (retNumT < realNumT)
                            {
                                orderItemNo = orderItemNo + "," + strId.Trim();
                            }
                        }
                    }
                }
                if (orderItemNo != "")
                {
                    // Drops the leading comma, so ",A,B" becomes "A,B".
                    orderItemNo = orderItemNo.Substring(1);
                    // prompt_zero "1" only stores a warning and the save goes on. "2" blocks the
                    // save. With prompt_zero_OnlyHQ "1" it blocks only when the branch number
                    // starts with "0000". Other values do nothing.
                    if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                    {
                        retMsg = "下列商品:\\r\\n[" + orderItemNo + "],\\r\\n商品库存量不足,请注意！";
                    }
                    else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                    {
                        // The doubled backslashes put a literal \r\n into the text, which the
                        // browser alert script then reads as a line break.
                        if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")
                        {
                            if (!string.IsNullOrEmpty(BranchNo) && BranchNo.Length >= 4 && BranchNo.Substring(0, 4) == "0000")
                            {
                                retMsg = "下列商品:\\r\\n[" + orderItemNo + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                return false;
                            }
                        }
                        else
                        {
                            retMsg = "下列商品:\\r\\n[" + orderItemNo + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                            return false;
                        }

                    }
                }
            }
            #endregion

            // When the sheet has already been approved elsewhere, the temp copy is dropped and the
            // page switches to Approved without writing anything.
            if (_commSheetBll.IsApprove(SheetModel))
            {
                retMsg = "单据已被审核，请重新打开单据！";
                DeleteTempSheet();
                CurSheetState = EVMETOR.Common.SheetState.Approved;
                ControlState(CurSheetState);
                return false;
            }

            if (string.IsNullOrEmpty(SheetModel.SheetNo))
            {
                // A real sheet number is allocated only when the sheet has none, just before the
                // first Update.
                SheetModel.SheetNo = PubClass.GetSheetNo(SheetModel.TransNO);
            }

            if (!_commSheetBll.Update(SheetModel, CurSheetState))
            {
                // Any earlier text, such as a stock warning, stays first, and the business message
                // follows after a line break.
                retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;
                return false;
            }
            // A successful write always leaves the sheet in Saving. The controls are reset, the
            // change flag is cleared and the grid is reread.
            CurSheetState = EVMETOR.Common.SheetState.Saving;
            ControlState(CurSheetState);
            IsChage = false;
            gvSheet.DataTableBing();
            retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;

            //加收付款申请审批流程处理
            #region
            if (isSave && SheetModel.TransNO.Equals("FL")) {
                //获取审核相关信息
                EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master flMstrModel = (EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel;
                // A first FL save reads real_cnt from the first audited FL project row and creates
                // that many audit-flow rows, all marked not audited and not passed. With real_cnt
                // 3, rows numbered 1, 2 and 3 are added.
                var repo = new EvmetorRepository();
                //获取收款审核明细
                 var auditCnt = repo.t_au_project_master
                        .Where(m => m.sheet_id == "FL" && m.is_audited == "1")
                        .Select(m => m.real_cnt).FirstOrDefault();
                // No audited FL project row means no audit-flow rows are created.
                if (auditCnt != null)
                {
                    var auditFlow = new List<JalviNo.CalteNo.Entity.t_au_sheet_auditflow>();
                    for (int i = 1; i <= (int)auditCnt; i++)
                    {
                        var auditFlowItem = new JalviNo.CalteNo.Entity.t_au_sheet_auditflow();
                        auditFlowItem.sheet_id = "FL";
                        auditFlowItem.au_id = i;
                        auditFlowItem.sheet_no = flMstrModel.sheet_no;
                        auditFlowItem.is_audited = "0";
                        auditFlowItem.is_pass = "0";
                        auditFlowItem.creator = flMstrModel.oper_id;
                        auditFlowItem.create_date = flMstrModel.oper_date;

                        auditFlowItem.sheet_amt = null;
                        auditFlow.Add(auditFlowItem);
                        }
                        // All rows are added and saved together. These are the rows the check at
                        // the start of SaveSheet looks for.
                        repo.Add(auditFlow);
                        repo.Save();
                    }

             }
             #endregion
        
             return true;
        }
        catch (Exception ex)
        {
            // Recorded in application state and rethrown, as in Page_Load.
            this.Application["exError"] = ex.Message;
            throw ex;
        }
    }

    //审核………………
    protected bool ApproveSheet(ref string retMsg)
    {
        // Only Saving, Agreed1 and Approving sheets can be approved. Every failure returns false
        // with a reason in retMsg.
        if (CurSheetState == SheetState.Saving
            || CurSheetState == SheetState.Agreed1
            || CurSheetState == SheetState.Approving)
        {
            // DX and LY repeat the period check from SaveSheet: the period GetRunFm generated for
            // must still match the date controls.
            if (SheetModel.TransNO.Equals("DX") || SheetModel.TransNO.Equals("LY"))
            {
                UserControl txtStartDate = this.CPHSheetMaster.FindControl("txtDate") as UserControl;
                UserControl txtEndDate = this.CPHSheetMaster.FindControl("txtDate2") as UserControl;
                HtmlInputText txtStart = null;
                HtmlInputText txtEnd = null;
                if (txtStartDate != null)
                {
                    txtStart = txtStartDate.FindControl("txtBeginDate") as HtmlInputText;
                }
                if (txtEndDate != null)
                {
                    txtEnd = txtEndDate.FindControl("txtBeginDate") as HtmlInputText;
                }
                if (hidCreateDate.Text.Trim() != string.Empty && (hidCreateDate.Text.Trim() != (txtStart.Value.Trim() + "_" + txtEnd.Value.Trim())))
                {
                    retMsg = "结算的开始日期或结束日期已变更，请重新计算账款且保存后再审核!";
                    return false;
                }
            }

            #region 审批状态符合要求才可进行审核操作………………
            // FL asks the stored procedure pr_get_sheet_status for the approval status, passing
            // the first two characters of the sheet number and the full number.
            if (SheetModel.TransNO == ("FL"))
            {
                EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master model = (EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel;

                EvmetorRepository repo = new EvmetorRepository();
                //获取单据状态（进度项）
                SqlParameter[] parameter = new SqlParameter[] {
                    new SqlParameter("@sheet_id", SqlDbType.VarChar, 2),
                    new SqlParameter("@sheet_no", SqlDbType.VarChar, 20)
                };
                parameter[0].Value = model.sheet_no.Substring(0, 2);
                parameter[1].Value = model.sheet_no;
                List<AuditTabResult> sheetstatus = repo.Database.SqlQuery<AuditTabResult>(
                "exec pr_get_sheet_status @sheet_id,@sheet_no", parameter).ToList();
                string retErr = "";
                string retapprove_flag = "";
                string retStatus = "";
                // Every returned row is checked. err "-1" blocks. Status "2" means not passed, "3"
                // and "4" mean not finished, and statuses "0", "1" and any other value pass.
                foreach (AuditTabResult model1 in sheetstatus)
                {
                    retErr = model1.err.ToString();
                    retapprove_flag = model1.approve_flag.ToString();
                    retStatus = model1.audit_status.ToString();
                    if (retErr == "-1")
                    {
                        retMsg = "获取审批状态异常，未找到【" + model.sheet_no + "】相关审批判断信息！";

                        return false;
                    }
                    if (retStatus != "0" && retStatus != "1")
                    {
                        if (retStatus == "2")
                        {
                            retMsg = "审批不通过，不能进行审核！";
                            return false;
                        }
                        else if (retStatus == "3")
                        {
                            retMsg = "审批还没完成，不能进行审核！";
                            return false;
                        }
                        else if (retStatus == "4")
                        {
                            retMsg = "审批还没完成，不能进行审核！";
                            return false;
                        }
                    }
                }
            }
            #endregion

            GridViewEx gvSheet;
            // With pi_zero "0", any PI row whose VALID_PRICE is filled and equal to zero blocks
            // approval. VALID_PRICE must then parse as a decimal.
            if (SheetModel.TransNO == ("PI"))
            {
                gvSheet = GetGridViewEx();
                //pi_zero是允许0进价进货
                if (PubClass.GetSystemValue("pi_zero") == "0")
                {
                    DataTable pageData = gvSheet.DtSource;
                    if (pageData != null)
                    {
                        for (int i = 0; i < pageData.Rows.Count; i++)
                        {
                            if (pageData.Rows[i]["VALID_PRICE"].ToString() != "")
                            {
                                string validPrice = pageData.Rows[i]["VALID_PRICE"].ToString();
                                if (decimal.Parse(pageData.Rows[i]["VALID_PRICE"].ToString())==0 && PubClass.GetSystemValue("pi_zero").Trim() == ("0"))
                                {
                                    retMsg = "商品[" + pageData.Rows[i]["ITEM_NO"].ToString().Trim() + "]进价为零,不允许审核!\\r\\n可在[系统设置]-[单据设置]中设置[进货单允许0进价商品入库]。";
                                    return false;
                                }
                            }
                        }
                    }
                }

            }

            // SO needs a customer. With wm_stock_num "1", each row's Total_QTY is compared with
            // the branch stock, and the first shortage blocks approval.
            if (SheetModel.TransNO == "SO")
            {
                EVMETOR.ISHOP4.MODEL.t_wm_sheet_master model = (EVMETOR.ISHOP4.MODEL.t_wm_sheet_master)SheetModel;
                if (model.supcust_no == "")
                {
                    retMsg = "客户不能为空,请选择客户！";
                    return false;
                }
                if (CommonBLL.GetSystemValue("wm_stock_num", "0") == "1")
                {
                    gvSheet = GetGridViewEx();
                    DataTable dtItem = gvSheet.DtSource;
                    String strRetMsgT = "0";
                    Decimal decRealQtyT = 0.0M, decRetQtyT = 0.0M;
                    if (dtItem != null)
                    {
                        string shopNo = model.branch_no;
                        PMSheetMasterBll smBll = new PMSheetMasterBll();
                        for (int i = 0; i < dtItem.Rows.Count - 1; i++)
                        {
                            if (dtItem.Rows[i]["ITEM_NO"].ToString() != "")
                            {
                                string strId = dtItem.Rows[i]["ITEM_NO"].ToString();
                                strRetMsgT = smBll.GetStockQtyByRO(strId, shopNo);
                                decRetQtyT = EVMETOR.Common.SIString.TryDec(strRetMsgT);
                                decRealQtyT = decimal.Parse(dtItem.Rows[i]["Total_QTY"].ToString());
                                if (decRetQtyT < decRealQtyT)
                                {
                                    retMsg = "商品[" + dtItem.Rows[i]["ITEM_NO"].ToString().Trim() + "]库存不足,不允许审核!\\r\\n可在[批发设置]-中设置[批发销售库存不足时，不允许审核]。";
                                    return false;
                                }
                            }
                        }
                    }
                }

            }

            // DO needs a receiving branch.
            if (SheetModel.TransNO == "DO")
            {
                EVMETOR.ISHOP4.MODEL.t_im_sheet_master model = (EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel;
                if ((model.d_branch_no == "") || (model.d_branch_no == string.Empty))
                {
                    retMsg = "收货门店不能为空,请选择收货门店！";
                    return false;
                }
            }
            //盘点单至少存在一条数据才能审核
            if (SheetModel.TransNO == "PD")
            {
                // PD needs at least one row with an item number. isBank stays true only when no
                // row qualifies.
                gvSheet = GetGridViewEx();
                DataTable dtItem = gvSheet.DtSource;
                bool isBank = true;
                for (int i = 0; i < dtItem.Rows.Count - 1; i++)
                {
                    if (dtItem.Rows[i]["ITEM_NO"].ToString().Trim() != "")
                    {
                        isBank = false;
                        break;
                    }
                }
                if (isBank)
                {
                    retMsg = "不存在明细数据，无法审核！";
                    return false;
                }
            }

            //组合拆分单据有效期检验
            if (SheetModel.TransNO == "CS")
            {
                // valid_date must not be a day or more in the past. A valid date of yesterday
                // 00:00 checked at 10:00 today gives 1 day and blocks, while today 00:00 gives 0
                // days and passes.
                EVMETOR.ISHOP4.MODEL.t_im_comb_split_master model = (EVMETOR.ISHOP4.MODEL.t_im_comb_split_master)SheetModel;
                TimeSpan days = System.DateTime.Now - Convert.ToDateTime(model.valid_date);
                if (days.Days > 0)
                {
                    retMsg = "有效期不能小于审核日期！";
                    return false;
                }
            }

            // PI and RO need a supplier.
            if (SheetModel.TransNO == ("PI") || SheetModel.TransNO == ("RO"))
            {
                EVMETOR.ISHOP4.MODEL.t_pm_sheet_master model = (EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel;
                if (model.supcust_no == "")
                {
                    retMsg = "供应商不能为空,请选择供应商！";
                    return false;
                }
            }


            // Same stock check and prompt_zero handling as in SaveSheet, repeated at approval
            // time.
            if (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RO" ||
                SheetModel.TransNO == "DO" || SheetModel.TransNO == "OO" || SheetModel.TransNO == "IO")
            {
                //临时方案
                CommReport rpt = new CommReport();
                GridViewEx gvSheetTemp = GetGridViewEx();
                PagingBase pagingSet_Temp = ColumnsSetting.GetPagingModel(gvSheetTemp);
                pagingSet_Temp.GeAllData = true;
                string itemSheet = SheetModel.SheetNo;
                if (itemSheet == null || itemSheet == "")
                    itemSheet = SheetModel.TempSheetNo;
                if (itemSheet == null || itemSheet == "")
                    pagingSet_Temp.ResultDt = gvSheetTemp.DtSource;
                else
                {
                    SheetBll.GetItemList(SheetModel.TransNO, itemSheet, pagingSet_Temp);
                    ICommPrint detailForm_Temp = CHPSheetDetail.Page as ICommPrint;
                    detailForm_Temp.PrintSheet(rpt);
                    if (pagingSet_Temp.ResultDt.Rows.Count == 0)
                        pagingSet_Temp.ResultDt = gvSheetTemp.DtSource;
                }
        
                string retMsgT = "0";
                decimal realNumT = 0.0M, retNumT = 0.0M;
                string BranchNo = "";
                if (SheetModel.TransNO == ("SO"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_wm_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == ("RO"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == ("DO") || SheetModel.TransNO == ("IO"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == ("OO") && ((EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel).db_no == ("-"))
                {
                    BranchNo = ((EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel).branch_no;
                }

                PMSheetMasterBll smBll = new PMSheetMasterBll();
                string orderItemNo = string.Empty;
                if (pagingSet_Temp.ResultDt != null && BranchNo != "")
                {
                    for (int i = 0; i < pagingSet_Temp.ResultDt.Rows.Count; i++)
                    {
                        if (pagingSet_Temp.ResultDt.Rows[i]["ITEM_NO"].ToString() != "")
                        {
                            string strId = pagingSet_Temp.ResultDt.Rows[i]["ITEM_NO"].ToString();
                            retMsgT = smBll.GetStockQtyByRO(strId, BranchNo);
                            retNumT = EVMETOR.Common.SIString.TryDec(retMsgT);
                            realNumT = Decimal.Parse(pagingSet_Temp.ResultDt.Rows[i]["REAL_QTY"].ToString());
                            if (retNumT < realNumT)
                            {
                                orderItemNo = orderItemNo + "," + strId.Trim();
                            }
                        }
                    }
                }
                if (orderItemNo != "")
                {
                    orderItemNo = orderItemNo.Substring(1);
                    if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                    {
                        retMsg = "下列商品:\\r\\n[" + orderItemNo + "],\\r\\n商品库存量不足,请注意！";
                    }
                    else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                    {
                        if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")
                        {
                            if (!string.IsNullOrEmpty(BranchNo) && BranchNo.Length >= 4 && BranchNo.Substring(0, 4) == "0000")
                            {
                                retMsg = "下列商品:\\r\\n[" + orderItemNo + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                return false;
                            }
                        }
                        else
                        {
                            retMsg = "下列商品:\\r\\n[" + orderItemNo + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                            return false;
                        }
                    }
                }
            }
            // The message returned by Approve is appended to any stock warning already in retMsg.
            if (_commSheetBll.Approve(SheetModel, BasePage.GVar.OperId))
            {
                retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;

                // With dcm_fast_in "1" and trade type "0", an approved DO immediately creates a
                // matching DI sheet, which is inserted, linked and approved in the same request.
                if (SheetModel.TransNO == ("DO") && CommonBLL.GetSystemValue("dcm_fast_in", "0").Trim() .Equals("1") && BasePage.GVar.TradeType.Equals("0"))
                {
                    string sheetNo = SheetModel.SheetNo;
                    EVMETOR.ISHOP4.MODEL.t_im_sheet_master imModel = (EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel;
                    EVMETOR.ISHOP4.MODEL.t_im_sheet_master imInsertModel = new EVMETOR.ISHOP4.MODEL.t_im_sheet_master();
                    string tempBranchNO = imModel.d_branch_no;
                    // d_branch_no on the new DI gets the branch name from GetBaseName, and
                    // branch_no gets the first four characters of the DO branch. The DO branch
                    // must therefore have at least four characters.
                    imInsertModel.d_branch_no = PubClass.GetBaseName(imModel.d_branch_no, BaseType.Branch);
                    imInsertModel.branch_no = imModel.branch_no.Substring(0, 4);
                    imInsertModel.trans_no = "DI";
                    imInsertModel.TransNO = "DI";
                    imInsertModel.db_no = "+";
                    imInsertModel.voucher_no = sheetNo;
                    // The DI number is generated for the DO's receiving branch. voucher_no and
                    // InsertOrder both point back to the DO number.
                    imInsertModel.sheet_no = CommonBLL.GetSheetNo("DI", tempBranchNO); ;
                    imInsertModel.SheetNo = imInsertModel.sheet_no;
                    imInsertModel.approve_flag = "0";
                    imInsertModel.oper_id = imModel.oper_id;
                    imInsertModel.oper_date = imModel.oper_date;
                    imInsertModel.branch_flag = BasePage.GVar.LoginBranchNo;
                    imInsertModel.sheet_amt = imModel.sheet_amt;
                    imInsertModel.memo = "总部快速生成单据";
                    IMSheetMasterBll imBLL = new IMSheetMasterBll();
                    imBLL.Insert(imInsertModel);
                    imBLL.InsertOrder(imInsertModel.sheet_no, sheetNo);
                    // TempSheetNo is set to "TEMP" before approval. The approval result is not
                    // checked, and the message always names the new DI number.
                    imInsertModel.TempSheetNo = "TEMP";
                    _commSheetBll.Approve(imInsertModel, BasePage.GVar.OperId);
                    retMsg = (retMsg == string.Empty ? string.Empty : retMsg) + "，且机构[" + imInsertModel.d_branch_no + "]已进行快速审核收货处理,单号为[" + imInsertModel.SheetNo + "]！"; ;
                }
                //调拨申请审核后自动同意
                else if (SheetModel.TransNO == ("AP") && CommonBLL.GetSystemValue("trans_appr_area", "1") == "0" && CommonBLL.GetSystemValue("trans_appr_hq", "1") == "0")
                {
                    // When trans_appr_area and trans_appr_hq are both "0", an approved AP is
                    // agreed at once with flag "10".
                    _commSheetBll.AgreeSheet("10", SheetModel.SheetNo, BasePage.GVar.OperId);
                }
                // An approved PD has its chkItem check box column disabled.
                if (SheetModel.TransNO == "PD")
                {
                    GridViewEx gvSheetTemp = GetGridViewEx();
                    int colIndex = gvSheetTemp.GetColIndex("chkItem");
                    if (colIndex >= 0)
                    {
                        ((CheckBoxFieldEx)gvSheetTemp.Columns[colIndex]).Enabled = false;
                    }
                }
                // After approval the temp copy is removed, and the state, toolbar, approver name
                // and date are updated.
                DeleteTempSheet();
                CurSheetState = EVMETOR.Common.SheetState.Approved;
                ControlState(CurSheetState);
                txtConfirmMan.Text = PubClass.GetBaseName(BasePage.GVar.OperId, BaseType.Oper);
                txtWorkDate.Text = EVMETOR.ISHOP4.BLL.PubClass.FormatDate(System.DateTime.Now.ToString());
                return true;
            }
            else
            {
                retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;
                return false;
            }
        }
        else
        {
            retMsg = "单据必须为保存状态才可审核！";
            return false;
        }
    }

    //日志
    protected void InsertOperLog()
    {

    }

    //删除单据
    protected bool DeleteSheet(ref string retMsg)
    {
        // Only a Saving sheet can be deleted. The business message is returned both on success and
        // on failure.
        if (CurSheetState == EVMETOR.Common.SheetState.Saving)
        {
            bool deleted = _commSheetBll.DeleteSheet(SheetModel);
            retMsg = _commSheetBll.AlterMessage;
            if (!deleted)
            {
                return false;
            }
        }
        else
        {
            retMsg = "保存状态下才可以删除单据或该单据已被删除!";
            return false;
        }
        return true;
    }

    //停止单据
    protected bool StopSheet()
    {
        // Only an Approved sheet that the business layer also reports as approved can be stopped.
        // Messages are shown directly, since there is no retMsg.
        if (CurSheetState == EVMETOR.Common.SheetState.Approved)
        {
            if (!_commSheetBll.IsApprove(SheetModel))
            {
                BasePage.Alert("审核状态下才可以终止单据或该单据已被删除!", Page);
                return false;
            }
            // On success PO, SS and FL get order_status "3" on the in-memory model, so the
            // ViewState copy shows the new status. The state stays Approved.
            if (_commSheetBll.StopSheet(SheetModel.TransNO, SheetModel.SheetNo, BasePage.GVar.OperId))
            {
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);

                //手工修改传入对象的订单状态为已关闭
                if (SheetModel.TransNO == "PO")
                    ((EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel).order_status = "3";

                if (SheetModel.TransNO == "SS")
                    ((EVMETOR.ISHOP4.MODEL.t_wm_sheet_master)SheetModel).order_status = "3";

                if (SheetModel.TransNO == "FL")
                    ((EVMETOR.ISHOP4.MODEL.t_fm_recpay_fl_master)SheetModel).order_status = "3";

                CurSheetState = EVMETOR.Common.SheetState.Approved;
                ControlState(CurSheetState);
                return true;
            }
            else
            {
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                return false;
            }
        }
        else
        {
            BasePage.Alert("单据必须为已审核单据才可终止！", this.Page);
            return false;
        }
    }

    //同意/不同意
    protected bool AgreeSheet(string agreeFlag)
    {
        // Needs a non-empty sheet number. On success the state becomes Agreed and the label shows
        // agree or disagree.
        if (SheetModel.SheetNo.Trim() != "")
        {
            if (_commSheetBll.AgreeSheet(agreeFlag, SheetModel.SheetNo, BasePage.GVar.OperId))
            {
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                CurSheetState = EVMETOR.Common.SheetState.Agreed;
                ControlState(CurSheetState);

                // A four-character flag uses its last two characters, and a shorter flag is used
                // whole. "0110" gives "10" and the agree label, "0140" gives "40" and the disagree
                // label, and "11" gives agree.
                string n = agreeFlag.Length == 4 ? agreeFlag.Substring(2, 2) : agreeFlag;

                if (n.Contains("1"))
                {
                    this.lblchkStatus.Text = "同意";

                }
                else
                {
                    this.lblchkStatus.Text = "不同意";
                }

                txtConfirmMan.Text = PubClass.GetBaseName(BasePage.GVar.OperId, BaseType.Oper);
                txtWorkDate.Text = EVMETOR.ISHOP4.BLL.PubClass.FormatDate(System.DateTime.Now.ToString());
                return true;
            }
            else
            {
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                return false;
            }
        }
        else
        {
            BasePage.Alert("单据必须存在才可以同意或不同意！", this.Page);
            return false;
        }
    }

    //新增/编辑商品………………
    protected bool ReturnHome()
    {
        return true;
    }

    protected bool SelectItems()
    {
        // hidItems holds a comma list filled by the item picker, by import ("item" or "item&second
        // column") or by ScanInsert. An empty list does nothing.
        string itemNos = hidItems.Text.Trim();
        string[] itms = itemNos.Split(',');
        if (string.IsNullOrEmpty(itemNos) || itms.Length <= 0)
        {
            return false;
        }

        GridViewEx gvSheet = GetGridViewEx();

        // Current page edits are written first, so the reread after adding items does not lose
        // them.
        if (!gvSheet_PageDataUpdate(gvSheet.DtSource))
        {

            return false;
        }

        //加载商品 入库时带出价格
        if (SheetModel.TransNO == "PC" || SheetModel.TransNO == "PX")
        {
            // PC and PX pass the login branch to SelectItems, while every other type passes null.
            _commSheetBll.SelectItems(SheetModel, itemNos, BasePage.GVar.LoginBranchNo);
        }
        else
        {
            _commSheetBll.SelectItems(SheetModel, itemNos, null);
        }

        if (_commSheetBll.AlterMessage != "")
        {
            BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
        }

        gvSheet.DataTableBing();
        this.IsChage = true;
        // Cleared after use, so a later postback does not add the same items again.
        hidItems.Text = string.Empty;
        return true;
    }

    //应收应付账款生成
    protected bool GetRunFm()
    {

        // A new sheet generates its settlement rows under the temp number, and a stored sheet
        // under its real number.
        string sheetNo = SheetModel.SheetNo;

        if (CurSheetState == SheetState.Default)
            sheetNo = SheetModel.TempSheetNo;

        // Supplier, branch and both dates are read from master user controls through their inner
        // controls. The supplier and both date controls must be present for the steps below.
        UserControl txtSupcustNo = this.CPHSheetMaster.FindControl("txtSupcustNo") as UserControl;
        UserControl txtBranchNo = this.CPHSheetMaster.FindControl("txtBranchNo") as UserControl;
        UserControl txtStartDate = this.CPHSheetMaster.FindControl("txtDate") as UserControl;
        UserControl txtEndDate = this.CPHSheetMaster.FindControl("txtDate2") as UserControl;

        TextBox txtNo = null;
        if (txtSupcustNo != null)
        {
            txtNo = txtSupcustNo.FindControl("txtNO") as TextBox;
        }

        HtmlInputText txtStart = null, txtEnd = null;
        if (txtStartDate != null)
        {
            txtStart = txtStartDate.FindControl("txtBeginDate") as HtmlInputText;
        }

        if (txtEndDate != null)
        {
            txtEnd = txtEndDate.FindControl("txtBeginDate") as HtmlInputText;
        }

        TextBox txtBrandID = null;
        if (txtBranchNo != null)
        {
            txtBrandID = txtBranchNo.FindControl("txtNO") as TextBox;
        }

        EVMETOR.ISHOP4.BLL.BDSupcustInfoBll bll = new BDSupcustInfoBll();
        // The supplier must exist as kind "S".
        if (!bll.Exists(txtNo.Text.Trim(), "S"))
        {
            BasePage.Alert("输入供应商不存在,请重新输入！", this.Page);
            return false;
        }

        // For a new sheet only, another unapproved settlement sheet for the same supplier blocks
        // generation, and its number is shown.
        if (CurSheetState == SheetState.Default)
        {
            //如果变更供应商前，先要判断该供应商下是否存在未审核的单据【结算单】
            string strSheetNo = "";
            if (_fmBll.ExistsNotApproveSheet(txtNo.Text, SheetModel.TransNO, sheetNo, ref strSheetNo))
            {
                if (strSheetNo != "")
                {
                    BasePage.Alert("当前供应商[" + txtNo.Text + "]存在单号为[" + strSheetNo + "]的未审核单据，请先审核或删除此单据再添加新单！", this.Page);
                    return false;
                }
            }
        }

        GridViewEx gvSheet = GetGridViewEx();
        string code = "";
        if (txtBrandID != null)
        {
            // A branch of "ALL" becomes an empty code.
            code = txtBrandID.Text.Trim() == "ALL" ? "" : txtBrandID.Text.Trim();
        }
        // InsertFM returns the affected row count. Zero or less means no sales in the period, and
        // the grid is still rebound.
        int iRowsAffected = _fmBll.InsertFM(sheetNo, txtStart.Value, txtEnd.Value, txtNo.Text, code);
        if (iRowsAffected <= 0)
        {
            BasePage.Alert("该供应商在结算区间[" + txtStart.Value + "至" + txtEnd.Value + "]没有销售数据!请重新选择合适的供应商或结算区间!！", this.Page);
            gvSheet.DataTableBing();
            return false;
        }
        else
        {
            gvSheet.DataTableBing();
        }

        if (SheetModel.TransNO.Trim().Equals("LY") || SheetModel.TransNO.Trim().Equals("DX"))
        {
            // For LY and DX the summary boxes are filled from the supplier's backup_amt and the
            // grid footer totals.
            DataTable dt = bll.SelectSup(txtNo.Text);
            if (dt.Rows.Count > 0)
            {
                TextBox txt1 = this.CPHSheetMaster.FindControl("txtnum2") as TextBox;
                if (txt1 != null)
                {
                    txt1.Text = dt.Rows[0]["backup_amt"].ToString();
                }
                decimal dSale = EVMETOR.Common.SIString.TryDec(gvSheet.FooterRow.Cells[gvSheet.GetColIndex("sale_amount")].Text.ToString());
                decimal dSupc = EVMETOR.Common.SIString.TryDec(gvSheet.FooterRow.Cells[gvSheet.GetColIndex("sup_ly_amount")].Text.ToString());
                decimal dTax = EVMETOR.Common.SIString.TryDec(gvSheet.FooterRow.Cells[gvSheet.GetColIndex("tax_amount")].Text.ToString());
                // The supplier amount is raised to backup_amt when lower. Trace: sale 1000,
                // supplier 300, backup 400, tax 50 give txtnum1 600 and txtsub_amt 550.
                if (dSupc < EVMETOR.Common.SIString.TryDec(txt1.Text.Trim()))
                {
                    dSupc = EVMETOR.Common.SIString.TryDec(txt1.Text.Trim());
                }
                TextBox txt = this.CPHSheetMaster.FindControl("txtsum_amount") as TextBox;
                if (txt != null)
                {
                    txt.Text = dSale.ToString();
                }
                TextBox txt2 = this.CPHSheetMaster.FindControl("txtnum1") as TextBox;
                if (txt2 != null)
                {
                    txt2.Text = EVMETOR.Common.SIString.TryDec(dSale - dSupc).ToString();
                }
                TextBox txt3 = this.CPHSheetMaster.FindControl("txttax_amt") as TextBox;
                if (txt3 != null)
                {
                    txt3.Text = dTax.ToString();
                }
                TextBox txt4 = this.CPHSheetMaster.FindControl("txtnotax_amt") as TextBox;
                if (txt4 != null)
                {
                    // The no-tax box is always set to "100.00" and the received box to "0.00".
                    txt4.Text = "100.00";
                }
                TextBox txt5 = this.CPHSheetMaster.FindControl("txtwithtax_amt") as TextBox;
                if (txt5 != null)
                {
                    txt5.Text = dTax.ToString();
                }
                TextBox txt6 = this.CPHSheetMaster.FindControl("txtget_amt") as TextBox;
                if (txt6 != null)
                {
                    txt6.Text = "0.00";
                }
                TextBox txt7 = this.CPHSheetMaster.FindControl("txtsub_amt") as TextBox;
                if (txt7 != null)
                {
                    txt7.Text = EVMETOR.Common.SIString.TryDec(dSale - dSupc - dTax).ToString();
                }
            }
        }

        // The period is recorded as "start_end" for the date checks in SaveSheet and ApproveSheet.
        hidCreateDate.Text = txtStart.Value.Trim() + "_" + txtEnd.Value.Trim();

        BasePage.Alert("账款生成完毕！", this.Page);
        // Newly generated rows count as the current state, so the change flag is cleared.
        this.IsChage = false;
        return true;
    }

    //新增/编辑商品(组套商品明细)………………
    protected bool ChangeItemCombsplit()
    {
        GridViewEx gvSheet = GetGridViewEx();
        // Only resets the grid's empty data and returns false, so callers treat it as having done
        // nothing further.
        gvSheet.ResetEmptyData();

        return false;
    }
    //选择商品(组套商品明细)………………
    protected bool SelectItemCombsplit()
    {
        // Like SelectItems but without the empty-list check, always without a branch, and without
        // showing the business message.
        string itemNos = hidItems.Text.Trim();
        GridViewEx gvSheet = GetGridViewEx();
        if (!gvSheet_PageDataUpdate(gvSheet.DtSource))
        {
            return false;
        }

        _commSheetBll.SelectItems(SheetModel, itemNos, null);

        gvSheet.DataTableBing();
        this.IsChage = true;
        hidItems.Text = string.Empty;
        return true;
    }
    #endregion

    #region 导入与导出………………
    protected void btnUploadItemNo_Click(object sender, EventArgs e)
    {
        // hideFileName carries the chosen file name from the client.
        string fileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(fileName))
        {
            BasePage.Alert("请先选择要导入的文件，然后再导入!", Page);
            return;
        }
        else
            UploadAndImportFile(fileName, "fileUploadItemNo");
    }

    //导入文件
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        string folder = string.Empty;
        try
        {
            // The upload folder is the third ';'-separated part of the ChartImageHandler setting,
            // without its first four characters. For example, "dir=~/Temp/" becomes "~/Temp/". Any
            // failure, such as a missing key or too few parts, shows the configuration alert.
            folder = this.Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
        }
        catch
        {
            BasePage.Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
            return;
        }

        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        // Save File
        string fileNameNoExt = Path.GetFileNameWithoutExtension(fileName);
        string fileExt = Path.GetExtension(fileName); // 扩展名
        // A yyyyMMddhhmmss stamp (12-hour clock) goes between name and extension, for example
        // "items" plus 14 digits plus ".txt". Two uploads of the same name in the same second
        // share a path.
        string fullFileName = string.Format("{0}{1}{2}", fileNameNoExt, DateTime.Now.ToString("yyyyMMddhhmmss"), fileExt);
        string fileNameExt = Path.Combine(folder, fullFileName);

        if (File.Exists(fileNameExt))
        {
            File.Delete(fileNameExt);
        }

        // Only .txt files, in any letter case, are accepted. The same-named file was already
        // deleted before this check.
        if (!fileExt.ToUpper().Equals(".TXT"))
        {
            BasePage.Alert("导入的格式不正确，只能导入.TXT文件!", Page);
            return;
        }

        if (strUploadType.Equals("fileUploadItemNo"))
        {
            // The upload is saved only for the fileUploadItemNo type. The reader below expects the
            // file at fileNameExt.
            fileUploadItemNo.PostedFile.SaveAs(fileNameExt); //服务器文件 用于本地导入

        }

        ArrayList calls = new ArrayList();

        // Each line is split on one separator kind: tab first, then comma, then space. "100123\t5"
        // gives ["100123","5"], and a line with no separator, such as "100123", is dropped.
        using (StreamReader sr = new StreamReader(fileNameExt))
        {
            string s;
            while ((s = sr.ReadLine()) != null)
            {
                if (s.Contains('\t'))
                {
                    string[] arr = s.Split('\t');
                    calls.Add(arr);
                }
                else if (s.Contains(','))
                {
                    string[] arr = s.Split(','); calls.Add(arr);
                }
                else if (s.Contains(' '))
                {
                    string[] arr = s.Split(' '); calls.Add(arr);
                }
            }
        }
        // The saved copy is removed as soon as it has been read.
        if (File.Exists(fileNameExt))
        {
            File.Delete(fileNameExt);
        }

        // PI and PO imports need a supplier first, because items are checked against it below.
        if (SheetModel.TransNO.Trim().Equals("PI") || SheetModel.TransNO.Trim().Equals("PO"))
        {
            EVMETOR.ISHOP4.MODEL.t_pm_sheet_master model = (EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel;
            if (model.supcust_no == "")
            {
                BasePage.Alert("供应商不能为空！", this.Page);
                ShowAndHideControls();
                return;
            }
        }


        if (calls.Count > 0)
        {
            string strList = string.Empty;
            string POItemNo = string.Empty;
            string POSupNo = string.Empty;
            // Ends holding the kind of the last rejected row: "1" for no data grant, "2" for a
            // main-supplier mismatch.
            string strStatus = "0";
            for (int i = 0; i < calls.Count; i++)
            {
                // The first column is the item number. Rows without a data grant are skipped.
                POItemNo = ((System.Array)calls[i]).GetValue(0).ToString();

                if (_commSheetBll.GetItemDataGrant(POItemNo, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType) == false)
                {
                    strStatus = "1";       // 权限判断
                }
                else
                {
                    if (SheetModel.TransNO.Trim().Equals("PI") || SheetModel.TransNO.Trim().Equals("PO"))
                    {
                        EVMETOR.ISHOP4.MODEL.t_pm_sheet_master model = (EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel;
                        EVMETOR.ISHOP4.BLL.BDItemInfoBll bll = new BDItemInfoBll();
                        // With supitem_ctrl "1", PI and PO rows whose main supplier differs from
                        // the sheet's are skipped.
                        if (PubClass.GetSystemValue("supitem_ctrl").Trim() == ("1"))
                        {
                            POSupNo = bll.GetItemNoMainSup(POItemNo);
                            if (POSupNo != model.supcust_no)
                            {
                                strStatus = "2";
                                continue;
                            }
                        }
                    }
                    // Rows with two or more columns send "item&second column", except for PX and
                    // PC, which send the item only.
                    if (((System.Array)calls[i]).Length >= 2 && !SheetModel.TransNO.Trim().Equals("PX") && !SheetModel.TransNO.Trim().Equals("PC"))
                    {
                        strList += ((System.Array)calls[i]).GetValue(0).ToString() + "&" + ((System.Array)calls[i]).GetValue(1).ToString() + ",";
                    }
                    else
                    {
                        strList += ((System.Array)calls[i]).GetValue(0).ToString() + ",";
                    }
                }
            }

            //去除多余的，
            strList = strList.TrimEnd(',');
            // The list takes the same path as manual selection, through hidItems and SelectItems.
            hidItems.Text = strList;
            this.SelectItems();

            if (strStatus == "1")
            {
                BasePage.Alert("文件中存在没有权限的商品！", this.Page);
            }
            else if (strStatus == "2")
            {
                BasePage.Alert("文件中存在商品的主供应商与选择的供应商不一致！", this.Page);
            }
            // Button visibility is applied again on every exit path after reading the file.
            ShowAndHideControls();
            return;
        }
        else
        {
            BasePage.Alert("文件为空，请重新导入！", this.Page);
            ShowAndHideControls();
            return;
        }
    }

    //明细项导出 货号、明细
    protected void Export(string exportType)
    {
        try
        {
            // Reads all rows without print-table sizing. Export needs a stored or temp sheet
            // number.
            EVMETOR.ISHOP4.MODEL.PagingBase pagingSet = new PagingBase();
            pagingSet.GeAllData = true;
            pagingSet.IsNoPrintAllData = true;  // 不需要计算打印表格框，改善性能

            // SheetNo is used unless it equals the empty string, then TempSheetNo. A null SheetNo
            // is chosen and then rejected by the IsNullOrEmpty check.
            string itemSheet = SheetModel.SheetNo != string.Empty ?
            SheetModel.SheetNo : SheetModel.TempSheetNo != string.Empty ? SheetModel.TempSheetNo : string.Empty;
            if (string.IsNullOrEmpty(itemSheet))
            {
                BasePage.Alert("请先保存后再导出!", Page);
                return;
            }
            // The result must contain a "rownum" column, which is renamed next.
            _commSheetBll.ExportData(SheetModel.TransNO, itemSheet, pagingSet);

            if (pagingSet.ResultDt.Rows.Count == 0)
            {
                BasePage.Alert("没有可导出的数据!", Page);
                return;
            }
            pagingSet.ResultDt.Columns["rownum"].ColumnName = "row_number"; //修改因模板ORACLE系统字段产生的列名冲突

            GridViewEx gvSheet = GetGridViewEx();
            if (exportType.Equals("ExportItemNo"))//导出明细
            {
                // "ExportItemNo" keeps only the item_no and real_qty columns, matched with exact
                // case.
                DataTable newDt = pagingSet.ResultDt.Copy();
                foreach (DataColumn dc in pagingSet.ResultDt.Columns)
                {
                    if (!dc.ColumnName.Equals("item_no") && !dc.ColumnName.Equals("real_qty"))
                    {
                        newDt.Columns.Remove(dc.ColumnName);
                    }
                }
                if (newDt.Rows.Count == 0)
                {
                    BasePage.Alert("没有可导出的货号数据!", Page);
                    return;
                }
                this.ExportDataGridToTxt(gvSheet, newDt, exportType);

            }
            else if (exportType.Equals("ExportDetail"))
            {
                // "ExportDetail" keeps only the result columns whose names match a grid column's
                // ColName, ignoring case.
                DataTable newDt = pagingSet.ResultDt.Copy();
                bool match = false;
                for (int i = 0; i < pagingSet.ResultDt.Columns.Count; i++)
                {
                    match = false;
                    // Each grid column is cast to IDataField, so every column must implement it.
                    foreach (DataControlField df in gvSheet.Columns)
                    {
                        EVMETOR.WebControl.IDataField selectedColumn = (EVMETOR.WebControl.IDataField)df as EVMETOR.WebControl.IDataField;
                        if (!string.IsNullOrEmpty(selectedColumn.ColName) && selectedColumn.ColName.ToUpper().Equals(pagingSet.ResultDt.Columns[i].ColumnName.ToUpper()))
                        {   //忽略大小写
                            match = true;
                        }
                    }
                    if (!match)
                    {
                        newDt.Columns.Remove(pagingSet.ResultDt.Columns[i].ColumnName);//在pagingSet.ResultDt中有，而在gvSheet的Columns中没有时就去除
                    }


                }
                this.ExportDataGridToTxt(gvSheet, newDt, exportType);
            }
        }
        catch (Exception ex)
        {
            // The alert is registered and the exception rethrown.
            BasePage.Alert("导出发生异常!", Page);
            throw ex;
        }
    }

    //导出本质方式………………
    public void ExportDataGridToTxt(GridViewEx gvSheet, DataTable dt, string exportType)
    {
        // The download name is the menu name, the export type and a timestamp, URL-encoded in the
        // Content-Disposition header. The text is sent as GB2312.
        string fileName = string.Format("{0}{1}{2}{3}",
            CommonBLL.GetMenuName(this.Request.QueryString["menuid"]).Replace("&nbsp;", ""),
            exportType,
            System.DateTime.Now.ToString("yyyyMMddhhmmss"),
           ".txt");

        System.Web.HttpResponse thispage = this.Page.Response;
        thispage.AppendHeader("Content-Disposition", "attachment;filename=\"" + this.Server.UrlEncode(fileName) + "\"");
        thispage.ContentType = "text/plain";
        thispage.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
        StringWriter tw = new StringWriter();

        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Item export writes every column trimmed and followed by a tab. Each row
                // therefore ends with a tab before the CRLF.
                if (exportType == "ExportItemNo")
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        tw.Write(dt.Rows[i][j].ToString().Trim() + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                    }
                }
                else
                {
                    // Detail export follows the grid column order. Every grid column with a
                    // ColName must exist in dt.
                    foreach (DataControlField df in gvSheet.Columns)
                    {
                        EVMETOR.WebControl.IDataField selectedColumn = (EVMETOR.WebControl.IDataField)df as EVMETOR.WebControl.IDataField;
                        if (!string.IsNullOrEmpty(selectedColumn.ColName))
                        {
                            // Date formats parse the value as a date, numeric formats parse it as
                            // a decimal, and each is written with the column's format string. Any
                            // other value is written as trimmed text.
                            switch (selectedColumn.GlobalFormat)
                            {
                                case EVMETOR.WebControl.GlobalFormatType.D://
                                    tw.Write(DateTime.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                case EVMETOR.WebControl.GlobalFormatType.DS://
                                    tw.Write(DateTime.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                case EVMETOR.WebControl.GlobalFormatType.F0://
                                    tw.Write(decimal.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                case EVMETOR.WebControl.GlobalFormatType.F5://
                                    tw.Write(decimal.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                case EVMETOR.WebControl.GlobalFormatType.F6://
                                    tw.Write(decimal.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                case EVMETOR.WebControl.GlobalFormatType.F4://
                                    tw.Write(decimal.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                case EVMETOR.WebControl.GlobalFormatType.F7://
                                    tw.Write(decimal.Parse(dt.Rows[i][selectedColumn.ColName].ToString()).ToString(selectedColumn.GlobalFormatString) + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                                default:
                                    tw.Write(dt.Rows[i][selectedColumn.ColName].ToString().Trim() + "\t"); //Tab键分隔符InputText的数据，若不用Trim()则会在前后都出现制表符
                                    break;
                            }
                        }
                    }
                }
                tw.Write("\r\n");
            }


            // The whole text is written, flushed, and the response is ended, so nothing after this
            // runs for the request.
            thispage.Write(tw.ToString());
            thispage.Flush();
            thispage.End();
        }
        else
        {
            // An empty table registers an alert script instead of sending a file.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "nodata", "<script>alert('没有数据可以导出...');</script> ", false);
        }
    }
    #endregion

    #region 导出记事本
    public void ExportDataGridToCSV(DataTable dt)
    {
        string sFileName = string.Empty;
        string tPath = string.Empty;
        // Same ChartImageHandler parsing as the import. The file name is "test" plus a
        // yyyyMMddhhmmss stamp plus ".txt".
        string folder = System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4);
        sFileName = "test";

        sFileName += DateTime.Now.ToString("yyyyMMddhhmmss");
        sFileName += ".txt";

        tPath = this.Server.MapPath(folder + sFileName);

        //打开文件
        FileStream fs = new FileStream(tPath, FileMode.Create, FileAccess.Write);//FileMode.Create若文件存在覆盖，不存在则创建
        // Written as UTF-16 (UnicodeEncoding).
        StreamWriter r = new StreamWriter(fs, new System.Text.UnicodeEncoding());

        // A header row of column names comes first. Every value, including the last, is followed
        // by a tab.
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            r.Write(dt.Columns[i].ColumnName);
            r.Write("\t");
        }
        //为标题增加换行
        r.WriteLine("");
        //向文件中写入内容      
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                // Punctuation is stripped from each value by DelQuota.
                r.Write(DelQuota(dt.Rows[i][j].ToString()));
                r.Write("\t");
            }
            //写完一行后换行
            r.WriteLine("");
        }
        r.Flush();
        r.Close();
    }

    public string DelQuota(string str)
    {
        string result = str;
        // Each listed string is removed in list order. For example, "A,B.(1)" becomes "AB1".
        string[] strQuota = { "~", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "`", ";", "'", ",", ".", "/", ":", "/,", "<", ">", "?" };
        for (int i = 0; i < strQuota.Length; i++)
        {
            if (result.IndexOf(strQuota[i]) > -1)
                result = result.Replace(strQuota[i], "");
        }
        return result;
    }
    #endregion

    #region
    //插入页
    protected bool PageInsert()
    {
        // Approved sheets return false without change. Otherwise the grid moves to a fresh page
        // after writing the current edits.
        if (this.CurSheetState == EVMETOR.Common.SheetState.Approved)
        {
            return false;
        }

        GridViewEx gvSheet = GetGridViewEx();
        int curPageIndex = gvSheet.CurrentPageIndex;

        if (gvSheet_PageDataUpdate(gvSheet.DtSource))
        {
            int r = 0;
            // Trace: 45 rows with page size 20 give 2 remainder 5, so pageCount is 3 and the index
            // 2. 40 rows give 2 remainder 0, pageCount 3 and index 2, a page beyond the data. 0
            // rows give index 0.
            int pageCount = Math.DivRem(gvSheet.RowCount, gvSheet.PageSize, out r);

            if (r >= 0)
            {
                pageCount++;
            }

            if (pageCount == 0)
            {
                pageCount++;
            }

            gvSheet.CurrentPageIndex = pageCount - 1;
            gvSheet.DataTableBing();
            // the grid stand-in (025) shows only the rows it is given: the page gets its blank rows to type into here
            DataTable pageRows = gvSheet.DtSource;
            for (int i = pageRows.Rows.Count; i < gvSheet.PageSize; i++)
                pageRows.Rows.Add(pageRows.NewRow());
            // The table now holds PageSize rows, and it is assigned back to the grid's data
            // source.
            gvSheet.DtSource = pageRows;
        }

        return true;
    }

    #endregion

    #region 界面控制函数………………
    //单据的状态控制………………
    private void ControlState(EVMETOR.Common.SheetState mySheetState)
    {
        // Master toolbar first, then the content page's own state handling. The content page must
        // implement ISheetPage.
        MasterControlState(mySheetState);

        ISheetPage detailForm = CHPSheetDetail.Page as ISheetPage;
        detailForm.ControlState(mySheetState);

        // CP, ZP and RP always have the settings button disabled, whatever the state.
        if (SheetModel.TransNO == "CP" || SheetModel.TransNO == "ZP" || SheetModel.TransNO == "RP")
        { 
            this.btnSet.Disabled = true;
        }
    }

    //打印单据
    public void Print()
    {
        // Printing needs a sheet number. Report names follow the transaction code.
        if (string.IsNullOrEmpty(SheetModel.SheetNo))
        {
            BasePage.Alert("请选择单据后再打印,单据必须为审核或保存状态才可打印！", this.Page);
            return;
        }

        CommReport rpt = new CommReport();
        string menuId = this.Request.QueryString["MenuId"].ToString();
        string sumField = string.Empty;
        string Form1Name = SheetModel.TransNO + "Sheet";
        string Form2Name = "";
        string Form3Name = "";
        string Form4Name = "";
        // SO, PI, DY, DI and DO also use "Sheet1" and "Sheet2" reports, and SO also uses "Sheet3".
        // For example "PI" gives PISheet, PISheet1 and PISheet2.
        if (Form1Name.Trim().Equals("SOSheet") || Form1Name.Trim().Equals("PISheet") || Form1Name.Trim().Equals("DYSheet") || Form1Name.Trim().Equals("DISheet") || Form1Name.Trim().Equals("DOSheet"))
        { Form2Name = SheetModel.TransNO + "Sheet1"; }
        if (Form1Name.Trim().Equals("SOSheet") || Form1Name.Trim().Equals("PISheet") || Form1Name.Trim().Equals("DYSheet") || Form1Name.Trim().Equals("DISheet") || Form1Name.Trim().Equals("DOSheet"))
        { Form3Name = SheetModel.TransNO + "Sheet2"; }
        if (Form1Name.Trim().Equals("SOSheet"))
        { Form4Name = SheetModel.TransNO + "Sheet3"; }

        GridViewEx gvSheet = GetGridViewEx();
        // Column settings are checked except for CP, DP, RP and ZP.
        if (SheetModel.TransNO != "CP" && SheetModel.TransNO != "DP" && SheetModel.TransNO != "RP" && SheetModel.TransNO != "ZP")
        {
            ColumnsSetting.CheckSettings(menuId, 2, BasePage.GVar.OperId, gvSheet);
        }
        // The foreach casts every column to IDataField, so a column that does not implement it
        // throws.
        foreach (EVMETOR.WebControl.IDataField selectedColumn in gvSheet.Columns)
        {
            if (selectedColumn != null && selectedColumn.IsSum)
            {
                sumField = sumField + selectedColumn.ColName + "$";
            }
        }

        if (sumField != string.Empty)
        {
            sumField = sumField.Substring(0, sumField.Length - 1);
        }

        // All rows are read by SheetNo with the same per-type readers as gvSheet_Bind.
        PagingBase pagingSet = ColumnsSetting.GetPagingModel(gvSheet);
        pagingSet.GeAllData = true;
        if (SheetModel.TransNO == ("SO"))
        {
            SheetBll.GetItemListSO(SheetModel.TransNO, SheetModel, pagingSet);
        }
        else if (SheetModel.TransNO == ("PD"))
        {
            SheetBll.GetItemListCR(SheetModel.TransNO, SheetModel.SheetNo, pagingSet, BasePage.CurDataGrant);
        }
        else
        {
            SheetBll.GetItemList(SheetModel.TransNO, SheetModel.SheetNo, pagingSet);
        }

        rpt.menuId = menuId;
        rpt.dtdata = pagingSet.ResultDt;
        rpt.listDf = gvSheet.Columns;

        // The content page adds its own report content through ICommPrint.PrintSheet.
        ICommPrint detailForm = CHPSheetDetail.Page as ICommPrint;
        detailForm.PrintSheet(rpt);

        //报表总金额设置为是否显示
        EVMETOR.ISHOP4.BLL.SYSColumnsBll _columns = new SYSColumnsBll();
        // When the t_summary print setting's display_flag is not "1", the total-amount text is
        // cleared.
        DataTable column_DT = _columns.GetPrintSet(this.Request.QueryString["menuid"], BasePage.GVar.OperId, "t_summary", "2");
        if (column_DT != null && column_DT.Rows.Count > 0)
        {
            if (SIString.TryStr(column_DT.Rows[0]["display_flag"]) != "1")
            {
                rpt.ShowChinaSumCloum = "";
            }
        }

        // The report object travels to ReportShow.aspx through session state under "pintQryData".
        this.Session["pintQryData"] = rpt;

        // DY, PI, DI and DO open the viewer with three report names. SO adds a fourth below. Every
        // other type passes one.
        if (Form1Name.Trim().Equals("DYSheet") || Form1Name.Trim().Equals("PISheet") || Form1Name.Trim().Equals("DISheet") || Form1Name.Trim().Equals("DOSheet"))
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?" + "sheetflg=1"
                + "&tableId=" + 2 + "&ReportName=" + Form1Name + "&ReportName1=" + Form2Name + "&ReportName2=" + Form3Name
                + "&menuId=" + HttpUtility.JavaScriptStringEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);

        }
        else if (Form1Name.Trim().Equals("SOSheet"))
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?" + "sheetflg=1"
                + "&tableId=" + 2 + "&ReportName=" + Form1Name + "&ReportName1=" + Form2Name + "&ReportName2=" + Form3Name + "&ReportName3=" + Form4Name
                + "&menuId=" + HttpUtility.JavaScriptStringEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);


        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?" + "sheetflg=1"
            + "&tableId=" + 2 + "&ReportName=" + Form1Name + "&menuId=" + HttpUtility.JavaScriptStringEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);

        }
    }

    //列设置
    public bool SheetSetting()
    {
        // Column settings are checked before the ColumnSet dialog opens for this menu, table id 2
        // and operator.
        string menuId = this.Request.QueryString["menuId"].ToString();
        int tableId = 2;
        string operId = BasePage.GVar.OperId;
        GridViewEx gvSheet = GetGridViewEx();

        ColumnsSetting.CheckSettings(menuId, tableId, operId, gvSheet);

        // The t parameter (ticks) keeps every dialog URL different.
        string attr = "../../CommonPage/ColumnSet.aspx?sheetflg=1&t=" + DateTime.Now.Ticks.ToString()
               + "&frm_id=" + HttpUtility.JavaScriptStringEncode(menuId) + "&table_id=" + tableId + "&oper_id=" + HttpUtility.JavaScriptStringEncode(operId);
        // The registered script also defines setColumnsCallback, which calls
        // GetFunc('GridDataBing') when given a truthy value.
        ScriptManager.RegisterStartupScript(
            btnSet,
            this.GetType(), "SHOW", "<script>var iWidth=550;var iHeight=490;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2; var val=window.showModalDialog('"
            + attr + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');var setColumnsCallback = function(val){if(val){GetFunc('GridDataBing');}}</script>",
            false);
        return true;
    }

    //打印设置
    public bool PrintSetting()
    {
        string menuId = this.Request.QueryString["menuId"].ToString().Trim();
        // The code defaults to the first two characters of the page name, for example
        // "/a/PISheet.aspx" gives "PI". A TransNo query value replaces it.
        string transNo = this.Request.Path.Substring(this.Request.Path.LastIndexOf('/') + 1, 2);
        if (SIString.TryStr(this.Request.QueryString["TransNo"]).Trim() != string.Empty)
        {
            // 当前单据收款、付交收类型 报表打印
            transNo = SIString.TryStr(this.Request.QueryString["TransNo"]).Trim();
        }

        string strJS = "var iWidth=400;var iHeight=120;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

        string uRl = "../../CommonPage/PrintModelSeleted.aspx?indexKey=1&&frm_id=" +
                        HttpUtility.JavaScriptStringEncode(menuId) + "&&transNO=" +
                        HttpUtility.JavaScriptStringEncode(transNo) + "&&date=" +
                        System.DateTime.Now.ToString() + "";
        ScriptManager.RegisterStartupScript(
            btnDesignPrint,
            this.GetType(), "SHOW", "<script>" + strJS +
            " window.showModalDialog('" + uRl +
            "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');</script>"
            , false);
        return true;
    }

    //绑定Multi子页中GridView
    public void GridDataBing()
    {
        GridViewEx gvSheet = GetGridViewEx();
        gvSheet.DataTableBing();
    }
    #endregion

    #region 扫描插入………………
    public bool ScanInsert()
    {
        // Scanning needs the Saving or Default state, and is refused for PI and RO when they are
        // locked to orders or earlier sheets.
        if (CurSheetState != SheetState.Saving && CurSheetState != SheetState.Default)
        {
            BasePage.Alert("必须在单据编辑[新增和保存]状态下才可扫描！", this.Page);
            return false;
        }
        if (SheetModel.TransNO == ("PI"))
        {
            if (PubClass.GetSystemValue("must_order").Trim() == ("1"))             //按订单收货
            {
                BasePage.Alert("按订单收货，不允许增加商品！", this.Page);
                return false;
            }
        }
        else if (SheetModel.TransNO == ("RO"))     //按单退货
        {
            if (PubClass.GetSystemValue("rtn_by_sheet").Trim() == ("1"))
            {
                BasePage.Alert("按单退货，不允许增加商品！", this.Page);
                return false;
            }
        }
      
        decimal decqty = decimal.Zero;

        // Resolves a barcode to an item number. Input without a barcode match comes back
        // unchanged, so the result is empty only when the box was empty.
        string itemNo = txtItem.Text.Trim();
        //扫描时转换条码到商品
        itemNo = GetItemByBarcode(txtItem.Text.Trim());
        if (itemNo == string.Empty)
        {
            BasePage.Alert("扫描的条码不能为空！", this.Page);
            return false;
        }

        // Scans starting with the pos_plu_freshno prefix are parsed as fresh-goods barcodes, and
        // the embedded item number replaces the scan.
        string pluFresh = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_freshno");

        string freshItem = "";
        bool bFreshItem = false;
        bool bFreshWgt = false;
        decimal decFreshAmt = 0;
        decimal decFreshQty = 0;
        if (!string.IsNullOrEmpty(pluFresh))
        {
            if (itemNo.StartsWith(pluFresh))
            {
                FreshItemParse(pluFresh, itemNo.Trim(), out freshItem, out bFreshItem, out bFreshWgt, out decFreshAmt, out decFreshQty);
                if (bFreshItem)
                {
                    itemNo = freshItem;
                }
            }
        }

        
        //判断扫描的条码是否存在
        if (_commSheetBll.ItemExistScan(itemNo, this.SheetModel.TransNO) <= 0)
        {
            // The item found after fresh parsing must exist for this transaction type.
            BasePage.Alert("扫描的条码不存在！", this.Page);
            return false;
        }
        //判断商品的状态 给出提示信息
        BDItemInfoBll ItemInfoBll = new BDItemInfoBll();
        DataTable myTable = ItemInfoBll.GetItemStatus(itemNo);
        // Types other than PI, PO, RO, CR and YP refuse bundled items (combine_sta "1"). Except
        // for SS, SO and RI, they also need item_stock "1".
        if (SheetModel.TransNO != "PI" 
            && SheetModel.TransNO != "PO" 
            && SheetModel.TransNO != "RO" 
            && SheetModel.TransNO != "CR"
            && SheetModel.TransNO != "YP") 
        {
            // GetItemStatus must return at least one row, because Rows[0] is read directly.
            string combineSta = myTable.Rows[0]["combine_sta"].ToString().Trim();
            if (combineSta == "1")
            {
                BasePage.Alert("商品[" + itemNo + "]是捆绑商品，只能在POS收银系统销售，\\r\\n不允许在后台发生业务！", this.Page);
                return false;
            }
            else 
            {
                if (this.SheetModel.TransNO != "SS" && this.SheetModel.TransNO != "SO"&&this.SheetModel.TransNO!="RI")
                {
                    string itemStock = myTable.Rows[0]["item_stock"].ToString().Trim();
                    if (itemStock != "1")
                    {

                        BasePage.Alert("商品[" + itemNo + "]是不管理库存，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！", this.Page);
                        return false;
                    }
                }
               
            }
        }
        else 
        {
         
            // PI, PO, RO, CR and YP are refused only when the item is neither stock-managed nor
            // bundled.
            string combineSta = myTable.Rows[0]["combine_sta"].ToString().Trim();           
            string itemStock = myTable.Rows[0]["item_stock"].ToString().Trim();            
            if (itemStock != "1"&&combineSta != "1")
            {
                BasePage.Alert("商品[" + itemNo + "]是不管理库存，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！", this.Page);
                return false;
            }
        }
        





        if (SheetModel.TransNO == ("PI")
            || SheetModel.TransNO == ("PO")
            || SheetModel.TransNO == ("RO"))
        {
            // With supitem_ctrl "1", the item's main supplier must equal the sheet's supplier.
            if (PubClass.GetSystemValue("supitem_ctrl").Trim() == ("1")) //是否地点只限自己供应商供货
            {
                string mainSupcust = myTable.Rows[0]["main_supcust"].ToString().Trim();
                EVMETOR.ISHOP4.MODEL.t_pm_sheet_master model = (EVMETOR.ISHOP4.MODEL.t_pm_sheet_master)SheetModel;
                if (model.supcust_no != mainSupcust)
                {
                    BasePage.Alert("输入商品的主供应商与选择的供应商不一致，请重新输入！", this.Page);
                    return false;
                }
            }
        }

        // Handed to SelectItems through hidItems, the same way the picker does it.
        hidItems.Text = itemNo;
      

        // The operator's class and brand data grants must cover the item.
        if (!_commSheetBll.GetItemDataGrant(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType))
        {
            BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
            return false;
        }

        // SelectItems writes current page edits and adds the item, so the lines read below include
        // it.
        if (!SelectItems())
            return false;

        // The item must now be in the temp sheet, otherwise the scan ends with false.
        if (_commSheetBll.SheetItemExist(SheetModel.TransNO, SheetModel.TempSheetNo, itemNo) <= 0)
            return false;

        // The quantity comes from txtQty. A fresh weight barcode replaces it with the parsed
        // weight.
        decqty = EVMETOR.Common.SIString.TryDec(txtQty.Text.Trim());
        if (bFreshItem)
        {
            if (bFreshWgt)
            {
                decqty = decFreshQty;
            }
        }
        // Adding the quantity needs a transaction code, a temp number and a quantity above zero.
        if (EVMETOR.Common.SIString.TryStr(SheetModel.TransNO).Trim() != string.Empty
            && EVMETOR.Common.SIString.TryStr(SheetModel.TempSheetNo).Trim() != string.Empty
            && decqty > 0)
        {
            // Fresh barcodes with a parsed amount above zero go through ScanFreshItemNo with the
            // amount, the weight flag and the quantity. All other scans add the quantity with
            // ScanItemNo.
            if (bFreshItem && decFreshAmt>0)
            {
                _commSheetBll.ScanFreshItemNo(
                    SheetModel.TransNO,
                    SheetModel.TempSheetNo,
                    itemNo,
                    decFreshAmt,
                    bFreshWgt,
                    decqty);              
            }
            else
            {
                _commSheetBll.ScanItemNo(SheetModel.TransNO, SheetModel.TempSheetNo, itemNo, decqty);
            }

            GridViewEx gvSheet = GetGridViewEx();
            gvSheet.DataTableBing();
            this.IsChage = true;
            return true;
        }

        return false;
    }

    //鲜食的识别规则
    public void FreshItemParse(string strFreshNo, string itemNo, out string strFreshItem, out bool bFreshItem, out bool bFreshWgt, out decimal decFreshAmt, out decimal decFreshQty)
    {
        // All outputs start cleared. Every early return or exception leaves them cleared, except
        // that a 13-digit scan keeps bFreshItem true until the measure-flag check.
        strFreshItem = "";
        bFreshItem = false;
        bFreshWgt = false;
        decFreshAmt = 0;
        decFreshQty = 0;
        int iFreshQty = 0;
        string sItemFormat = "";
        decimal decAmtTimes = 0;  //取放大倍数
        decimal decQtyDiv = 0;   //除以数,一般为1000或100
        try
        {
            string sIdFormat = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_id_format");
            sItemFormat = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_freshamt");
            // pos_plu_freshamt sets the amount divisor: "0" 1, "1" 10, "3" 1000, and "2" or any
            // other value 100.
            switch (sItemFormat)
            {
                case "2":
                    decAmtTimes = 100;
                    break;
                case "0":　　//后两位小数
                    decAmtTimes = 1;
                    break;
                case "1":　　//三位小数
                    decAmtTimes = 10;
                    break;
                case "3":　　//四位小数
                    decAmtTimes = 1000;
                    break;
                default:
                    decAmtTimes = 100;
                    break;
            }

            // pos_plu_freshqty sets a decimal count: "0" 0, "1" 1, "3" 3, "4" 4, and any other
            // value 2.
            sItemFormat = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_freshqty");
            switch (sItemFormat)
            {
                case "0":
                    decQtyDiv = 0;
                    break;
                case "1":
                    decQtyDiv = 1;
                    break;
                case "3":
                    decQtyDiv = 3;
                    break;
                case "4":
                    decQtyDiv = 4;
                    break;
                default:
                    decQtyDiv = 2;
                    break;
            }
            // The count becomes a multiplier, for example 2 gives 1/10^2 = 0.01. Only measure flag
            // "1" applies it to the weight.
            decQtyDiv = Convert.ToDecimal(1 / Math.Pow(10, Convert.ToDouble(decQtyDiv)));

            // Only 13- and 18-character codes are parsed. Any other length returns with the
            // outputs cleared.
            if (itemNo.Length == 13)
            {
                bFreshItem = true;

                // A 13-character code needs pos_plu_id_format longer than two characters with a
                // '/' after the first character. A first character "1" means weight, and the
                // digits after the first two characters give the weight length.
                if (sIdFormat.Length > 2 && sIdFormat.IndexOf('/') > 0)
                {
                    if (sIdFormat.Substring(0, 1) == "1")//重量条码格式
                    {
                        Int32.TryParse(sIdFormat.Substring(2), out iFreshQty);
                        if (iFreshQty > 0)
                        {
                            bFreshWgt = true;
                            // Trace with prefix "2" and format "1/5": the item is characters 1 to
                            // 6, the weight is the next 5 characters, and the last character is
                            // not read. "2123456012349" gives item "123456" and weight 1234.
                            strFreshItem = itemNo.Substring(strFreshNo.Length, itemNo.Length - strFreshNo.Length - iFreshQty - 1);
                            decFreshQty = Convert.ToDecimal(itemNo.Substring(strFreshNo.Length + strFreshItem.Length, iFreshQty));
                        }
                        else
                        {
                            return;
                        }
                    }
                    else//金额条码格式
                    {
                        bFreshWgt = false;
                        // Amount layout: the item runs from the prefix to character 7 and the
                        // amount is characters 7 to 11. "2123456012349" with divisor 100 gives
                        // item "123456" and amount 12.34.
                        strFreshItem = itemNo.Substring(strFreshNo.Length, 7 - strFreshNo.Length);
                        decFreshAmt = Convert.ToDecimal(itemNo.Substring(7, 5));
                        decFreshAmt = decFreshAmt / decAmtTimes;
                    }
                }
            }
            else if (itemNo.Length == 18)
            {
                // An 18-character code holds the item up to character 7, the amount in characters
                // 7 to 11 and the weight in characters 12 to 16. Both amount and weight must be
                // above zero.
                bFreshItem = true;
                bFreshWgt = true;

                strFreshItem = itemNo.Substring(strFreshNo.Length, 7 - strFreshNo.Length);
                decFreshAmt = Convert.ToDecimal(itemNo.Substring(7, 5)); ;
                decFreshQty = Convert.ToDecimal(itemNo.Substring(12, 5));
                decFreshAmt = decFreshAmt / decAmtTimes;                  
                if (decFreshAmt <= 0 || decFreshQty <= 0)
                {
                    bFreshItem = false;
                    bFreshWgt = false;
                    return;
                }
            }
            else
            {
                return;
            }
            EVMETOR.ISHOP4.BLL.BDItemInfoBll bllItem = new BDItemInfoBll();

            // The item's measure flag must be "1" or "2", otherwise every output is cleared. Flag
            // "1" scales the weight, for example 1234 × 0.01 = 12.34.
            string inMeasureflag = bllItem.getMeasureFlag(strFreshItem);
            if (inMeasureflag != "1" && inMeasureflag != "2")
            {
                strFreshItem = "";
                bFreshItem = false;
                bFreshWgt = false;
                decFreshAmt = 0;
                decFreshQty = 0;
                return;
            }
            if (inMeasureflag == "1")
            {
                decFreshQty = decFreshQty * decQtyDiv;
            }
        }
        catch (Exception)
        {
            // Any parsing failure, such as non-digit text or a short code, clears every output
            // instead of throwing.
            strFreshItem = "";
            bFreshItem = false;
            bFreshWgt = false;
            decFreshAmt = 0;
            decFreshQty = 0;
        }
    }
    #endregion

    #region 公用函数 和页面事件函数………………  表单操作要求 公用函数
    //关闭 返回的方法CommandName………………
    protected void btnLeft_Click(object sender, EventArgs e)
    {
        // These handlers pass the button's CommandName, so the markup decides which ExecFunc
        // command runs.
        Button btn = sender as Button;
        ExecFunc(btn.CommandName);//根据按钮的CommandName属性来执行
    }

    //导出
    protected void btnExport_Click(object sender, EventArgs e)
    {
        Button btn = sender as Button;
        ExecFunc(btn.CommandName);
    }

    //根据按钮的CommandName执行单据操作………………
    protected void btnExecFunc_click(object sender, EventArgs e)
    {
        // HTML buttons carry the command in a CommandName attribute.
        HtmlButton htmlBtn = sender as HtmlButton;
        ExecFunc(htmlBtn.Attributes["CommandName"]);

    }

    //新LODOP打印 page获取
    public string PrintLodop()
    {
        // Builds a JSON-like text for client-side printing: thead, theadWidth, tbody,
        // tbodyAlignment, tfoot and total objects. It is stored in hidPrint and returned, and an
        // empty string means printing was refused.
        string vTable = string.Empty;
        bool btotFlg = false;
        BDItemInfoBll _Item = new BDItemInfoBll();
        SYSColumnsBll _columns = new SYSColumnsBll();

        #region 数据提前处理
        if (string.IsNullOrEmpty(SheetModel.SheetNo))
        {
            BasePage.Alert("请选择单据后再打印,单据必须为审核或保存状态才可打印！", this.Page);
            return "";
        }
        CommReport rpt = new CommReport();
        string menuId = this.Request.QueryString["MenuId"].ToString();
        string sumField = string.Empty;
        string Form1Name = SheetModel.TransNO + "Sheet";
        //报表总金额设置为是否显示
        DataTable column_DT = _columns.GetPrintSet(this.Request.QueryString["menuid"], BasePage.GVar.OperId, "t_summary", "2");
        // btotFlg is true only when the t_summary print setting's display_flag is "1".
        if (column_DT != null && column_DT.Rows.Count > 0)
        {
            btotFlg = SIString.TryStr(column_DT.Rows[0]["display_flag"]) == "1" ? true : false;

        }
        GridViewEx gvSheet = GetGridViewEx();
        if (SheetModel.TransNO != "CP" && SheetModel.TransNO != "DP" && SheetModel.TransNO != "RP" && SheetModel.TransNO != "ZP")
        {
            ColumnsSetting.CheckSettings(menuId, 2, BasePage.GVar.OperId, gvSheet);
        }
        foreach (EVMETOR.WebControl.IDataField selectedColumn in gvSheet.Columns)
        {
            if (selectedColumn != null && selectedColumn.IsSum)
            {
                sumField = sumField + selectedColumn.ColName + "$";
            }
        }

        if (sumField != string.Empty)
        {
            sumField = sumField.Substring(0, sumField.Length - 1);
        }

        // Every row is requested while print-table sizing is skipped.
        PagingBase pagingSet = ColumnsSetting.GetPagingModel(gvSheet);
        pagingSet.GeAllData = true;
        pagingSet.IsNoPrintAllData = true;  //U8定制要求打印不需要全部数据
        if (SheetModel.TransNO == ("SO"))
        {
            SheetBll.GetItemListSO(SheetModel.TransNO, SheetModel, pagingSet);
        }
        else if (SheetModel.TransNO == ("PD"))
        {
            SheetBll.GetItemListCR(SheetModel.TransNO, SheetModel.SheetNo, pagingSet, BasePage.CurDataGrant);
        }
        else
        {
            SheetBll.GetItemList(SheetModel.TransNO, SheetModel.SheetNo, pagingSet);


        }

        rpt.menuId = menuId;
        rpt.dtdata = pagingSet.ResultDt;
        rpt.listDf = gvSheet.Columns;

        #endregion
        //如果数据为空则
        if (rpt.dtdata == null || rpt.dtdata.Rows.Count < 1)
        {
            // A sheet without detail rows is refused with an alert.
            BasePage.Alert("明细数据不能为空,单据必须为审核或保存状态才可打印！", this.Page);

            return "";
        }
        //页面数据准备好了 
        string tHeader = "";
        // Each section opens as a JSON member. The trailing comma of each section is cut later.
        string thWidth = "";
        string tdAlign = "";
        string tfoot = "";
        string total = "";
        //设置表头和表宽信息	开始
        tHeader = "\"thead\" : { \r\n";
        thWidth = "\"theadWidth\" : { \r\n";
        tdAlign = "\"tbodyAlignment\" : { \r\n";
        tfoot = "\"tfoot\" : { \r\n";
        total = "\"total\" : { \r\n";
        // A column is printed only if it is an IDataField with a name, its ColFlag is not 1 or 3,
        // it is visible for printing, it is not "chkCol" or a CheckBoxFieldEx with ColFlag 2, and
        // it is not row_number.
        foreach (System.Web.UI.WebControls.DataControlField colItem in rpt.listDf)
        {
            IDataField selectedColumn = colItem as IDataField;
            if (selectedColumn != null
                && !string.IsNullOrEmpty(selectedColumn.ColName)
                && selectedColumn.ColFlag != 1)
            {
                //价格权限
                if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                {

                    // Operators other than "1001" lose print visibility of a price column when
                    // their PriceRight character is not "1". Positions 0 to 5 map to cost, retail,
                    // member, distribution, recycle and cash prices, so "101000" hides the retail
                    // price.
                    switch (selectedColumn.PriceGrant)
                    {
                        case PriceGrantType.CostPrice: //买价

                            if (BasePage.GVar.PriceRight.Substring(0, 1).Equals("1") == false)
                            {
                                selectedColumn.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.RetailPrice: //零售价

                            if (BasePage.GVar.PriceRight.Substring(1, 1).Equals("1") == false)
                            {
                                selectedColumn.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.MemPrice: //会员价

                            if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1") == false)
                            {
                                selectedColumn.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.DistriPrice: //批发价

                            if (BasePage.GVar.PriceRight.Substring(3, 1).Equals("1") == false)
                            {
                                selectedColumn.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.RecyclePrice: //回收价

                            if (BasePage.GVar.PriceRight.Substring(4, 1).Equals("1") == false)
                            {
                                selectedColumn.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.CashPrice: //现金价

                            if (BasePage.GVar.PriceRight.Substring(5, 1).Equals("1") == false)
                            {
                                selectedColumn.PrtVisible = false;
                            }
                            break;
                    }
                }
                //报表总金额设置为是否显示 
                if (btotFlg)
                {
                    // With btotFlg, the total uses the SUB_AMT column sum, or SHEET_AMT for CP,
                    // formatted with that column's format string.
                    if (!SheetModel.TransNO.Equals("CP"))
                    {
                        if ("SUB_AMT" == selectedColumn.ColName.Trim().ToUpper())
                        {
                            total = total + "\"amt\" : \"" + SIString.TryDec(selectedColumn.SumDec).ToString(selectedColumn.GlobalFormatString) + "\"";
                        }
                    }
                    else if ("SHEET_AMT" == selectedColumn.ColName.Trim().ToUpper())
                    {
                        total = total + "\"amt\" : \"" + SIString.TryDec(selectedColumn.SumDec).ToString(selectedColumn.GlobalFormatString) + "\"";
                    }
                }
                if (selectedColumn.PrtVisible
                    && selectedColumn.ColName != "chkCol"  //多选列
                    && selectedColumn.ColFlag != 3)
                {
                    if (!(selectedColumn is CheckBoxFieldEx) || selectedColumn.ColFlag != 2)
                    {
                        if (selectedColumn.ColName != "row_number")
                        {
                            tHeader += "\"" + selectedColumn.ColName + "\" : \"" + colItem.HeaderText.ToString() + "\",";
                            thWidth += "\"" + selectedColumn.ColName + "\" : \"" + colItem.HeaderStyle.Width.Value.ToString() + "\",";
                            tdAlign += "\"" + selectedColumn.ColName + "\" : \"" + colItem.ItemStyle.HorizontalAlign.ToString() + "\",";
                            // Summed columns put their total in tfoot, with "0.00" when the column
                            // has no format string. Other columns put an empty string.
                            if (selectedColumn.IsSum)
                            {
                                if (String.IsNullOrEmpty(selectedColumn.GlobalFormatString))
                                {
                                    tfoot += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(selectedColumn.SumDec).ToString("0.00") + "\",";
                                }
                                else
                                {
                                    tfoot += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(selectedColumn.SumDec).ToString(selectedColumn.GlobalFormatString) + "\",";
                                }
                            }
                            else
                            {
                                tfoot += "\"" + selectedColumn.ColName + "\" : \"\",";
                            }
                        }
                    }
                }
            }
        }
        // Each section ends with a comma, so the last character is cut before the closing brace is
        // added.
        tHeader = tHeader.Substring(0, tHeader.Length - 1);
        tHeader += "},"; //去掉最后一个逗号ID
        thWidth = thWidth.Substring(0, thWidth.Length - 1);
        thWidth += "},";
        tdAlign = tdAlign.Substring(0, tdAlign.Length - 1);
        tdAlign += "},";
        tfoot = tfoot.Substring(0, tfoot.Length - 1);
        tfoot += "}, ";
        total += "} ";
        vTable = "\"tbody\" : [{ \r\n";
        //设置表头和表宽信息	结束

        //设置表格数据	开始
        for (int i = 0; i < rpt.dtdata.Rows.Count; i++)
        {
            // The body pass repeats the price check. PrtVisible was already changed on the column
            // objects, so both passes agree.
            foreach (System.Web.UI.WebControls.DataControlField colItem in rpt.listDf)
            {
                IDataField selectedColumn = colItem as IDataField;
                if (selectedColumn != null
                    && !string.IsNullOrEmpty(selectedColumn.ColName)
                    && selectedColumn.ColFlag != 1)
                {
                    //价格权限
                    if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                    {
                        switch (selectedColumn.PriceGrant)
                        {
                            case PriceGrantType.CostPrice: //买价

                                if (BasePage.GVar.PriceRight.Substring(0, 1).Equals("1") == false)
                                {
                                    selectedColumn.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.RetailPrice: //零售价

                                if (BasePage.GVar.PriceRight.Substring(1, 1).Equals("1") == false)
                                {
                                    selectedColumn.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.MemPrice: //会员价

                                if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1") == false)
                                {
                                    selectedColumn.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.DistriPrice: //批发价

                                if (BasePage.GVar.PriceRight.Substring(3, 1).Equals("1") == false)
                                {
                                    selectedColumn.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.RecyclePrice: //回收价

                                if (BasePage.GVar.PriceRight.Substring(4, 1).Equals("1") == false)
                                {
                                    selectedColumn.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.CashPrice: //现金价

                                if (BasePage.GVar.PriceRight.Substring(5, 1).Equals("1") == false)
                                {
                                    selectedColumn.PrtVisible = false;
                                }
                                break;
                        }
                    }

                    if (selectedColumn.PrtVisible 
                        && selectedColumn.ColName != "chkCol"  //多选列
                        && selectedColumn.ColFlag != 3)
                    {
                        if (!(selectedColumn is CheckBoxFieldEx) || selectedColumn.ColFlag != 2) //chkCol不需打印
                        {
                            if (selectedColumn.ColName != "row_number")
                            {
                                // Values are formatted as in the text export and placed inside
                                // quotes as they are.
                                switch (selectedColumn.GlobalFormat)
                                {
                                    case GlobalFormatType.D://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDateTime(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    case GlobalFormatType.DS://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDateTime(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    case GlobalFormatType.F0://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    case GlobalFormatType.F5://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    case GlobalFormatType.F6://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    case GlobalFormatType.F4://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    case GlobalFormatType.F7://
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + Convert.ToDecimal(rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim()).ToString(selectedColumn.GlobalFormatString) + "\",";
                                        break;
                                    default:
                                        vTable += "\"" + selectedColumn.ColName + "\" : \"" + rpt.dtdata.Rows[i][selectedColumn.ColName].ToString().Trim() + "\",";
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            // Each row object ends with "},{". After the loop, two characters are cut so the text
            // ends with "}" before "],". One row a=1 gives ["a" : "1"}].
            vTable = vTable.Substring(0, vTable.Length - 1);
            vTable += "},{";
        }
        vTable = vTable.Substring(0, vTable.Length - 2);
        vTable += "],";
        //设置表格数据	结束
        string vJson = "{" + tHeader + "\r\n"
            + thWidth + "\r\n"
            + vTable + "\r\n"
            + tdAlign + "\r\n"
            + tfoot + "\r\n"
            + total + "}";


        // Kept in a hidden field as well as returned.
        hidPrint.Text = vJson;
        return vJson;
    }

    //设计器获取模板数据
    public string PrintDesign(string table_id)
    {
        string menuId = this.Request.QueryString["MenuId"].ToString();
        string designobj = _commSheetBll.GetPrintDesign(menuId, table_id);

        return designobj;
    }

    //获取打印模式是否使用新模式  0-旧模式（echjs表格数据解析）1-新模式（服务器直接绑定数据）
    public int getPrintDesignModel()
    {
        string menuId = this.Request.QueryString["MenuId"].ToString().Trim();
        int designobj = _commSheetBll.getPrintDesignModel(menuId);
        return designobj;
    }

    //报表类型单据打印
    public void hidBtnPrintDesign_Click(object sender, EventArgs e)
    {
        string menuId = this.Request.QueryString["MenuId"].ToString();
        // TryInt("0") gives table id 0, so this click always saves the design text under table 0
        // for the menu.
        int TableId = SIString.TryInt("0");
        string dTextArea = hidDesignGet.Text.Trim();
        _commSheetBll.InsertPrintDesign(menuId, TableId, "", dTextArea, "0","0");
    }

    //取得UC的GridView
    protected EVMETOR.WebControl.GridViewEx GetGridViewEx()
    {
        // Every grid operation in this master goes through this lookup. Any failure ends in an
        // exception with a fixed message, never a null return.
        EVMETOR.WebControl.GridViewEx rGv = null;
        try
        {
            rGv = CHPSheetDetail.FindControl("gvStandard") as EVMETOR.WebControl.GridViewEx;
        }
        catch
        {
            rGv = null;
        }

        if (rGv == null) throw new Exception("母版页从子页获取gvStandard失败！");
        return rGv;
    }

    //界面控制
    public void MasterControlState(EVMETOR.Common.SheetState status)
    {
        // Sets the toolbar and grid for one state. The ComPage override at the end runs after the
        // per-state settings.
        EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();
        switch (status)
        {

            // A new sheet can be saved but not approved, deleted, stopped or printed. The grid is
            // editable and unsorted.
            case EVMETOR.Common.SheetState.Default:
                #region 单据新增状态的工具条控制 
                this.btnInsert.Disabled = false; //点击新增,退出当前询问，保存单据,导向单据编辑页面
                this.btnSave.Disabled = false; //可以执行保存单据操作
                this.btnApprove.Disabled = true; //不可审核
                this.btnDeleteSheet.Disabled = true; //不可删除

                this.btnStopSheet.Disabled = true; //不可终止
                this.btnPrint.Disabled = true; //不可打印
                this.btnDesignPrint.Disabled = true; //不可设计打印
                this.btnSet.Disabled = false; //可以设置

                this.btnReturn.Disabled = false;
                this.btnItems.Disabled = false;

                this.ApproveDiv.Visible = false;


                this.btnRunFM.Disabled = false;

                this.btnScan.Disabled = false;
                gvSheet.IsEidt = true; //表格允许修改
                gvSheet.AllowSorting = false;


                this.lblchkStatus.Text = "";
                #endregion
                break;
            // A saved sheet can be approved and deleted. Sorting follows save_allowsort, and
            // printing is allowed unless PrtAfterApprove is "1".
            case EVMETOR.Common.SheetState.Saving:
                #region 单据保存状态的工具条控制
                this.btnInsert.Disabled = false;
                this.btnSave.Disabled = false; //可以执行保存单据操作
                this.btnApprove.Disabled = false; //可以审核
                this.btnDeleteSheet.Disabled = false; //可以删除

                this.btnStopSheet.Disabled = true; //不可终止
                this.lblchkStatus.Text = "";
                this.btnSet.Disabled = false; //可以设置

                this.btnReturn.Disabled = false;
                this.btnItems.Disabled = false;
                this.ApproveDiv.Visible = false;
                this.btnScan.Disabled = false;
                this.btnRunFM.Disabled = false;

                gvSheet.IsEidt = true; //表格允许修改
                if (PubClass.GetSystemValue("save_allowsort").Trim() == "1")
                {
                    gvSheet.AllowSorting = true;
                }
                else
                {
                    gvSheet.AllowSorting = false;
                }
                //审核后才允许打印
                if (PubClass.GetSystemValue("PrtAfterApprove").Trim() != "1")
                {
                    this.btnPrint.Disabled = false;
                    this.btnDesignPrint.Disabled = false;
                }
                else
                {
                    this.btnPrint.Disabled = true;
                    this.btnDesignPrint.Disabled = true;
                }
                #endregion
                break;
            // An approved sheet can be stopped and printed. The grid is read-only and sortable,
            // and insert, delete and import are hidden. The label text set here is what
            // ShowAndHideControls compares against.
            case EVMETOR.Common.SheetState.Approved:
                #region 单据已审核状态的工具条控制
                this.btnInsert.Disabled = false; //点击新增,退出当前询问，保存单据,导向单据编辑页面
                this.btnSave.Disabled = true; //已审核状态不能执行保存单据操作
                this.btnApprove.Disabled = true; //已经审核的不需要审核
                this.btnDeleteSheet.Disabled = true; //已经审核的不可以删除

                this.btnStopSheet.Disabled = false; //已经审核的可以终止
                this.btnPrint.Disabled = false; //已经审核的可以打印
                this.btnDesignPrint.Disabled = false; //已经审核的可以打印
                this.btnSet.Disabled = false; //可以列设置

                this.btnReturn.Disabled = false;
                this.btnItems.Disabled = true;
                this.btnScan.Disabled = true;

                this.ApproveDiv.Visible = true;
                this.btnRunFM.Disabled = true;            


                gvSheet.IsEidt = false; //已经审核的表格不可以修改
                gvSheet.AllowSorting = true; //已审核的表格可以排序

                this.ImgPageInsert.Visible = false;
                this.ImgDeleteRow.Visible = false;
                this.btnImport.Visible = false;
                this.lblchkStatus.Text = "已审核";
                #endregion
                break;
            // Agreeing only enables the agree buttons and locks the grid. The other buttons keep
            // whatever state they already had.
            case EVMETOR.Common.SheetState.Agreeing:
                #region 审核同意状态
                this.btnNoAgree.Disabled = false; //可以不同意
                this.btnAgree.Disabled = false; //可以同意
                this.ApproveDiv.Visible = false;
                gvSheet.IsEidt = false; //已经审核的表格不可以修改
                gvSheet.AllowSorting = true; //已审核的表格可以排序

                this.ImgDeleteRow.Enabled = false;

				btnNoAgree.Disabled = false; //可以不同意
                btnAgree.Disabled = false; //可以同意
                #endregion
                break;
            // Once agreed, both agree buttons are disabled.
            case EVMETOR.Common.SheetState.Agreed:
                #region 审核不同意状态
                this.btnNoAgree.Disabled = true; //不可以不同意
                this.btnAgree.Disabled = true; //不可以同意
                this.ApproveDiv.Visible = true;



                gvSheet.IsEidt = false; //已经审核的表格不可以修改
                gvSheet.AllowSorting = true; //已审核的表格可以排序

                this.ImgDeleteRow.Enabled = false;


                #endregion
                break;
            // Approving and Agreed1 (below) disable saving but allow approval. The grid stays
            // editable, while items, scanning, page insert, row delete and import are unavailable.
            case EVMETOR.Common.SheetState.Approving:
                #region 审批状态的工具条控制

                this.btnInsert.Disabled = false; //点击新增,退出当前询问，保存单据,导向单据编辑页面
                this.btnSave.Disabled = true; //不能执行保存单据操作
                this.btnApprove.Disabled = false; //审核
                this.btnDeleteSheet.Disabled = true; //不可删除

                this.btnStopSheet.Disabled = true; //不可终止
                this.btnPrint.Disabled = false; //打印单据
                this.btnDesignPrint.Disabled = false; //打印单据
                this.btnSet.Disabled = false; //可以设置

                this.btnReturn.Disabled = false;
                this.btnItems.Disabled = true;
                this.btnScan.Disabled = true;

                this.ApproveDiv.Visible = true;
                this.btnRunFM.Disabled = true;


                gvSheet.IsEidt = true; //表格允许修改
                gvSheet.AllowSorting = false;


                this.ImgPageInsert.Visible = false;
                this.ImgDeleteRow.Visible = false;
                this.btnImport.Visible = false;
                this.lblchkStatus.Text = "审批中";

                #endregion
                break;
            case EVMETOR.Common.SheetState.Agreed1:
                #region 审批完成状态的工具条控制

                this.btnInsert.Disabled = false; //点击新增,退出当前询问，保存单据,导向单据编辑页面
                this.btnSave.Disabled = true; //不能执行保存单据操作
                this.btnApprove.Disabled = false; //审核
                this.btnDeleteSheet.Disabled = true; //不可删除

                this.btnStopSheet.Disabled = true; //不可终止
                this.btnPrint.Disabled = false; //打印单据
                this.btnDesignPrint.Disabled = false; //打印单据
                this.btnSet.Disabled = false; //可以设置

                this.btnReturn.Disabled = false;
                this.btnItems.Disabled = true;
                this.btnScan.Disabled = true;

                this.ApproveDiv.Visible = true;
                this.btnRunFM.Disabled = true;

                gvSheet.IsEidt = true; //表格允许修改
                gvSheet.AllowSorting = false;


                this.ImgPageInsert.Visible = false;
                this.ImgDeleteRow.Visible = false;
                this.btnImport.Visible = false; this.lblchkStatus.Text = "审批完";

                #endregion
                break;
            // Unmapped states hide insert, delete and import and disable settlement generation.
            default:
                this.ApproveDiv.Visible = false;

                this.ImgPageInsert.Visible = false;
                this.ImgDeleteRow.Visible = false;
                this.btnImport.Visible = false;
                this.btnRunFM.Disabled = true;
                break;
        }
        // ComPage=1 makes the page view-only: most buttons are disabled and the grid is read-only
        // and sortable. btnPrint keeps its state.
        if (this.Request.QueryString["ComPage"] != null && this.Request.QueryString["ComPage"].ToString() == "1")
        {
            this.btnInsert.Disabled = true;
            this.btnSave.Disabled = true; //不能执行保存单据操作
            this.btnApprove.Disabled = true;
            this.btnDeleteSheet.Disabled = true;

            this.btnStopSheet.Disabled = true; //不可终止
            this.btnDesignPrint.Disabled = true;
            this.btnSet.Disabled = true;
            this.btnReturn.Disabled = true;
            this.btnItems.Disabled = true;
            this.btnScan.Disabled = true;


            gvSheet.IsEidt = false;
            gvSheet.AllowSorting = true;

            this.ImgPageInsert.Visible = false;
            this.ImgDeleteRow.Visible = false;
        }
    }


    //显示单据格式NO 格式<单据类型>-<门店机构号>-<七位日期Julian>-<流水值>
    public void DispalySheetNo(string sheetNo)
    {
        // Empty input leaves the box unchanged. Numbers of 16 or more characters use parts 2-4-6-4
        // of the first 16, 14-character numbers use 2-2-6-4, and every other length clears the
        // box.
        if (string.IsNullOrEmpty(sheetNo))
        {
            return;
        }
        sheetNo = sheetNo.Trim();
        if (sheetNo.Length >= 16)
        {
            // "PI00011234560001" shows as "PI-0001-123456-0001". Characters after the 16th are not
            // shown.
            this.txtSheetNo.Text = sheetNo.Substring(0, 2) + "-" + sheetNo.Substring(2, 4) + "-" + sheetNo.Substring(6, 6) + "-" + sheetNo.Substring(12, 4);
        }
        else if (sheetNo.Length == 14)
        {
            // "PI011234560001" shows as "PI-01-123456-0001".
            this.txtSheetNo.Text = sheetNo.Substring(0, 2) + "-" + sheetNo.Substring(2, 2) + "-" + sheetNo.Substring(4, 6) + "-" + sheetNo.Substring(10, 4);
        }
        else
        {
            this.txtSheetNo.Text = string.Empty;
        }
    }
    //将扫描的商品转换成货号返回
    public string GetItemByBarcode(string itemNo)
    {
        // The barcode table answers first. An empty answer returns the scanned text as the item
        // number.
        string barCode = string.Empty;
        
        barCode = _commSheetBll.GetItemNoByBar(itemNo);
        
        if (barCode.Trim() == "")
        {
            return itemNo;
        }
        else
        {
            return barCode;
        }
    }
    //根据按钮的CommandName执行单据操作 单据操作的判断
    public void ExecFunc(string funcName)
    {
        try
        {
            // Runs one command by name. Unknown names do nothing, and failures are recorded in
            // application state and rethrown.
            string retMsg = string.Empty;

            switch (funcName)
            {
                #region   ******表头的相关单据操作函数 ******


                case "DeleteTempSheet":
                    DeleteTempSheet();
                    break;
                // A successful save hands the message to the client's GoToNewSheet, and a failure
                // alerts it.
                case "SaveAndNewSheet":
                    if (SaveSheet(ref retMsg))
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "NewSheet", "GoToNewSheet('" + retMsg + "');", true);
                    }
                    else
                    {
                        BasePage.Alert(retMsg, this.Page);
                    }
                    break;
                case "SaveSheet":
                    if (SaveSheet(ref retMsg))
                    {
                        // After saving, PD rebinds its grid. Types other than CR and SO call
                        // AlertApprove when Prompt_approve is not "0", and SO calls AlertApprove
                        // or TotSumAmt depending on that setting. Every other case shows a plain
                        // alert.
                        if (SheetModel.TransNO.Equals("PD"))
                        {
                            GetGridViewEx().DataTableBing();
                        }
                        if (SheetModel.TransNO != "CR" && SheetModel.TransNO != "SO" && PubClass.GetSystemValue("Prompt_approve") != "0")
                        {
                            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "AlertApprove('" + retMsg + "');", true);
                        }
                        else
                        {
                            if (SheetModel.TransNO == "SO")
                            {
                                if (PubClass.GetSystemValue("Prompt_approve") != "0")
                                {
                                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "AlertApprove('" + retMsg + "');", true);
                                }
                                else
                                {
                                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "TotSumAmt('" + retMsg + "');", true);
                                }
                            }
                            else
                            {
                                BasePage.Alert(retMsg, this.Page);
                            }
                        }
                    }
                    else
                    {
                        BasePage.Alert(retMsg, this.Page);
                    }
                    break;
                case "SaveAndReturn":
                    if (SaveSheet(ref retMsg))
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "ReturnHome", "GoToSheetQurey('" + retMsg + "');", true);
                    else
                        BasePage.Alert(retMsg, this.Page);
                    break;
                // A deleted sheet sends the user to a new one with the message.
                case "DeleteSheet":
                    if (DeleteSheet(ref retMsg))
                        BasePage.RegisterJs2("NewSheet", "GoToNewSheet('" + retMsg + "');", this.Page);
                    else
                        BasePage.Alert(retMsg, this.Page);
                    break;
                case "StopSheet":
                    StopSheet();
                    break;
                case "AgreeSheet":
                    // Agree and disagree only run for a login branch of "0000". trans_appr_hq and
                    // trans_appr_area pick the flag, and both at "0" does nothing.
                    if (BasePage.GVar.LoginBranchNo.Trim() == "0000")
                    {
                        string TransAppArea = PubClass.GetSystemValue("trans_appr_area", "1");
                        string TransAppHQ = PubClass.GetSystemValue("trans_appr_hq", "1");
                        if (TransAppHQ == "1" && TransAppArea == "0")
                        {
                            AgreeSheet("11");
                        }
                        else if (TransAppHQ == "0" && TransAppArea == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)
                            {
                                AgreeSheet("11");
                            }
                        }
                        else if (TransAppHQ == "1" && TransAppArea == "1")
                        {
                            // With both settings "1", area operators send "01" and other operators
                            // send "0110".
                            if (BasePage.GVar.IsAreaOper)
                            {
                                AgreeSheet("01");
                            }
                            else
                            {
                                AgreeSheet("0110");
                            }
                        }
                    }
                    break;
                // Disagree follows the same rules with "44", and "0140" for non-area operators
                // when both settings are "1".
                case "NoAgreeSheet":
                    if (BasePage.GVar.LoginBranchNo.Trim() == "0000")
                    {
                        string TransAppArea = PubClass.GetSystemValue("trans_appr_area", "1");
                        string TransAppHQ = PubClass.GetSystemValue("trans_appr_hq", "1");
                        if (TransAppHQ == "1" && TransAppArea == "0")
                        {
                            AgreeSheet("44");
                        }
                        else if (TransAppHQ == "0" && TransAppArea == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)
                            {
                                AgreeSheet("44");
                            }
                        }
                        else if (TransAppHQ == "1" && TransAppArea == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)
                            {
                                AgreeSheet("44");
                            }
                            else
                            {
                                AgreeSheet("0140");
                            }
                        }
                    }
                    break;
                // An approval rebinds the grid on success. SO failures alert, SO successes and
                // every RI result go to SalePayment, and other types alert the message.
                case "ApproveSheet":
                    retMsg = string.Empty;
                    
                    bool flag = ApproveSheet(ref retMsg);
                    if (flag)
                    {
                        GetGridViewEx().DataTableBing();
                    }
                    if (!flag && SheetModel.TransNO == ("SO"))
                    {
                        BasePage.Alert(retMsg, this.Page);
                    }
                    else if (SheetModel.TransNO == ("SO") || SheetModel.TransNO == ("RI"))
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "SalePayment('" + retMsg + "');", true);
                    }
                    else
                    {
                        BasePage.Alert(retMsg, this.Page);
                    }
                    break;
                // Save and approve only saves here. The client's GoToApproveSheet is given the
                // message to continue.
                case "SaveAndApproveSheet":
                    retMsg = string.Empty;
                    if (SaveSheet(ref retMsg))
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "ReturnHome", "GoToApproveSheet('" + retMsg + "');", true);
                    else
                        BasePage.Alert(retMsg, this.Page);
                    break;
                #endregion
                #region    ******表明细的相关单据操作 ******
                case "SelectItems":
                    this.SelectItems();
                    break;

                //组套商品 插入商品
                case "SelectItemCombsplit":
                    this.SelectItemCombsplit();
                    break;

                //组套商品 新增/编辑商品
                case "ChangeItemCombsplit":
                    this.ChangeItemCombsplit();
                    break;

                case "PageInsert":
                    PageInsert();
                    break;

                case "ExportItemNo":
                    this.Export("ExportItemNo");
                    break;
                case "ExportDetail":
                    this.Export("ExportDetail");
                    break;

                //打印当前表单……
                case "Print":
                    this.Print();
                    break;

                //列设定……
                case "SheetSetting":
                    this.SheetSetting();
                    break;
                //打印设定……
                case "PrintSetting":
                    this.PrintSetting();
                    break;

                //绑定………
                case "GridDataBing":
                    this.GridDataBing();
                    break;

                // The scan box keeps focus and is cleared only after a successful scan.
                case "ScanInsert":
                    if (ScanInsert())
                    {
                        txtItem.Text = "";
                        txtItem.Focus();
                    }
                    else
                    {
                        txtItem.Focus();
                    }
                    break;
                case "RunFM":
                    this.GetRunFm();
                    break;
                #endregion

                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            this.Application["exError"] = ex.Message;
            throw ex;
        }
    }

    //显示值为NULL
    public static DateTime? GetObjectProperty(object obj, string propertyName)
    {
        // Returns null for a null object, a missing public instance property or any failure.
        // Otherwise the value goes through TryDateTime.
        DateTime? reobj = null;

        try
        {
            if (obj == null) return reobj;
            PropertyInfo pi = obj.GetType().GetProperty (propertyName, (BindingFlags.Instance | BindingFlags.Public));

            if (pi == null) return reobj;

            return SIString.TryDateTime(pi.GetValue(obj, null));
        }
        catch
        {
            return reobj;
        }
    }

    //审批判断
    [AjaxPro.AjaxMethod]
    public string IsApprove()
    {
        // Returns "1" unless Prompt_approve is "0", the same test SaveSheet's branch in ExecFunc
        // uses.
        string isApprove = PubClass.GetSystemValue("Prompt_approve");
        if (isApprove != "0")
        {
            return "1";
        }
        else
        {
            return "0";
        }
    }

    //暂时性解决方案
    public void FindItemOnCellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e, string itemNo)
    {
        string sheetType = SheetModel.TransNO;
        // A result of 0 means the code is unknown. The alert says "fee code" for FC, FG, NG and AO
        // and "item" for other types, FL shows nothing, and the edit is cancelled.
        int isFind = SheetBll.ItemExist(itemNo.Trim(), sheetType);
        // The item text is JavaScript-encoded before it goes into any script string.
        string itemNoJs = HttpUtility.JavaScriptStringEncode(itemNo.Trim());
        if (isFind == 0)
        {
            if (sheetType != "FL")
            {
                if (sheetType == "FC" || sheetType == "FG" || sheetType == "NG" || sheetType == "AO")
                {
                    BasePage.RegisterJs("alert('费用代码[" + itemNoJs + "]不存在！');keyboardEventHandler(37,document.lastFocusElementId);", this.Page);
                }
                else
                {

                    BasePage.RegisterJs("alert('商品[" + itemNoJs + "]不存在！');keyboardEventHandler(37,document.lastFocusElementId);", this.Page);
                }
            }
            e.Cancel = true;
            return;
        }

        // A result of 1 or more opens the column's popup for the item and clears the cell text. A
        // negative result leaves e.Cancel as it was.
        if (isFind >= 1)
        {
            #region
            EditClickCellField selectedColumn1 = ((EVMETOR.WebControl.GridViewEx)sender).Columns[e.ColumnIndex] as EditClickCellField;

            TextBox txtId = ((EVMETOR.WebControl.GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
            // The condition holds for every type except FL, so only FL uses the plain 200 ms popup
            // below. All others first run MasterValiad and pass branch stock and type.
            if (sheetType == "FC" || sheetType == "FG" || sheetType == "NG" || sheetType != "FL" || sheetType == "AO")
            {
                BasePage.RegisterJs2("OpenPreQty", "setTimeout(function(){if (!MasterValiad()) return false;PopWindow('" + selectedColumn1.BtnURL + "&item_no='+ escape('" + itemNoJs + "')+'&freQty=1&BranchStock='+document.all.ctl00_hidBranchStock.value+'&TransNO='+document.all.ctl00_hidTransNO.value,'" + selectedColumn1.OpenParam + "','" + txtId.ClientID + "')},0);", this.Page);

            }
            else
            {
                BasePage.RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + selectedColumn1.BtnURL + "&item_no='+ escape('" + itemNoJs + "'),'" + selectedColumn1.OpenParam + "','" + txtId.ClientID + "')},200)", this.Page);

            }


            //执行cell的旁边选择按钮
            txtId.Text = string.Empty;


            e.Cancel = false;
            #endregion
            return;
        }
    }
    #endregion

    //输入的商品
    protected void  btnGoServer_click(object sender, EventArgs e)
    {

    }

    //单据的打印
    protected void btnPrint_click(object sender, EventArgs e)
    {
        HtmlButton htmlBtn = sender as HtmlButton;
        ExecFunc(htmlBtn.Attributes["CommandName"]);

    }

    //异步执行异常查看
    protected void ScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
    {
        // Keeps only stack-trace lines containing both "位置" and "行号", and appends them to the
        // exception message sent back for the asynchronous error.
        string[] strs = e.Exception.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        string tmpStr = string.Empty;
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i].Contains("位置") && strs[i].Contains("行号"))
            {
                tmpStr += strs[i];
            }
        }
        ScriptManager2.AsyncPostBackErrorMessage = e.Exception.Message + "\r\n" + tmpStr;
    }
}
