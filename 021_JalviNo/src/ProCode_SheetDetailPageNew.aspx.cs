/*
 * Hosts the shared header, toolbar and detail grid for sheet pages, driven by the SheetModel the
 * content page must place in ViewState before this master loads. On each request Page_Load
 * re-wires the detail grid's Bind, PageDataUpdate and RowDataBound events to handlers here. For
 * editable states it makes sure a temporary sheet number exists, and on the first request it fills
 * the title and the return and new-sheet URLs and binds the grid. ShowAndHideControls and the
 * print, scan, import and export settings depend on the sheet's TransNO code and on system values
 * read through PubClass. Sheet state and the change flag live in hidden text boxes that survive
 * postbacks, and OnPreRender copies the sheet identifiers into hidden fields for client script.
 * Before a save, PrepareDetailDataBeforeSave rebuilds the grid's data table from JSON that the
 * client posts.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL.Common;
using EVMETOR.WebControl;
using EVMETOR.Common;

public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
{
    /// <summary>
    /// Control references matching the markup's server controls; client script built below
    /// addresses several of them by their generated ids, such as ctl00_hidTransNO and
    /// ctl00_CPHSheetMaster_txtSupcustNo_txtNO.
    /// </summary>
    protected HtmlForm fmSheetMaster;
    protected ScriptManager ScriptManager2;
    protected UpdatePanel UpdatePanel3;
    protected HtmlButton btnInsert;
    protected HtmlButton btnSave;
    protected HtmlButton btnApprove;
    protected HtmlButton btnAgree;
    protected HtmlButton btnNoAgree;
    protected HtmlButton btnItems;
    protected HtmlButton btnCost;
    protected HtmlButton btnScan;
    protected HtmlButton btnDeleteSheet;
    protected HtmlButton btnStopSheet;
    protected HtmlButton btnPrint;
    protected HtmlButton btnPosPrint;
    protected HtmlButton btnSet;
    protected HtmlButton btnDesignPrint;
    protected Button btnUploadItemNo;
    protected Button btnUploadDetails;
    protected HtmlInputText hideFileName;
    protected Button btnExportItemNo;
    protected Button btnExportDetail;
    protected Button btnExportSheet;
    protected ImageButton btnImport;
    protected ImageButton ImgExport;
    protected Button imgReference;
    protected Button ImgPageInsert;
    protected Button ImgDeleteRow;
    protected Button ImgPageInsertRow;
    protected HtmlInputFile fileUploadItemNo;
    protected HtmlInputFile fileUploadDetails;
    protected HtmlButton btnReturn;
    protected Button btnGoServer;
    protected TextBox hidReturnUrl;
    protected TextBox hidNewUrl;
    /// <summary>
    /// hidTransNO, hidSheetNo and hidTempSheetNo are rewritten from SheetModel in OnPreRender on
    /// every request, so anything else written to them is replaced before render.
    /// </summary>
    protected TextBox hidTransNO;
    protected TextBox hidSheetNo;
    protected TextBox hidTempSheetNo;
    /// <summary>
    /// Holds CurSheetState as a one-character code between postbacks; see the CurSheetState
    /// property for the mapping.
    /// </summary>
    protected TextBox hidSheetState;
    /// <summary>
    /// Backing store of IsChage: "1" means changed, "0" means unchanged.
    /// </summary>
    protected TextBox hidIsChange;
    protected TextBox hidIsDeleteRow;
    protected TextBox hidItems;
    protected TextBox hidCopy;
    protected TextBox hidlastSelectedRowId;
    protected TextBox hidCurrSelectedRowId;
    protected TextBox hidBranchStock;
    protected TextBox PromptApprove;
    protected TextBox hidFontSize;
    protected TextBox hidPrint;
    protected TextBox hidDesignGet;
    protected TextBox hidModelId;
    protected Button hidBtnPrintDesign;
    /// <summary>
    /// Receives the edited detail grid as a JSON array of cells, which PrepareDetailDataBeforeSave
    /// parses.
    /// </summary>
    protected HtmlInputHidden hidDetailData;
    protected HtmlInputHidden hidSysParams;
    protected Image Image3;
    protected HtmlGenericControl spTitle;
    protected TextBox txtSheetNo;
    protected ContentPlaceHolder CPHSheetMaster;
    protected TextBox txtOperID;
    protected TextBox txtOperDate;
    protected Label lblConfirmMan;
    protected HtmlGenericControl ApproveDiv;
    protected Label lblchkStatus;
    protected TextBox txtConfirmMan;
    protected Label lblWorkDate;
    protected TextBox txtWorkDate;
    protected Image Image4;
    protected ContentPlaceHolder CHPSheetDetail;
    protected UpdatePanel UpdatePanel1;
    protected TextBox txtItem;
    protected TextBox txtQty;
    protected Button btnScanAdd;
    protected UpdatePanel UpdatePanel2;

    /// <summary>
    /// 单据表头
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.SheetBase SheetModel
    {
        get
        {
            // Returns null until a content page assigns a model, and Page_Load rejects that case;
            // the cast means whatever is stored must be a SheetBase or a type derived from it.
            return (EVMETOR.ISHOP4.MODEL.SheetBase)ViewState["SheetModel"];
        }
        set
        {
            ViewState["SheetModel"] = value;
        }
    }

    /// <summary>
    /// 当前单据状态
    /// </summary>
    public EVMETOR.Common.SheetState CurSheetState
    {
        get
        {
            // Codes map as "1" to 制单, "2" to 查看, "3" to 查询 and "4" to 审核; "0", empty text or any
            // other text reads as 添加. Because the setter writes "0" for 添加, every state survives a
            // write followed by a read.
            if (hidSheetState.Text == "1")
            {
                return EVMETOR.Common.SheetState.制单;
            }
            if (hidSheetState.Text == "2")
            {
                return EVMETOR.Common.SheetState.查看;
            }
            if (hidSheetState.Text == "3")
            {
                return EVMETOR.Common.SheetState.查询;
            }
            if (hidSheetState.Text == "4")
            {
                return EVMETOR.Common.SheetState.审核;
            }
            return EVMETOR.Common.SheetState.添加;

        }
        set
        {
            if (value == EVMETOR.Common.SheetState.制单)
            {
                hidSheetState.Text = "1";
            }
            else if (value == EVMETOR.Common.SheetState.查看)
            {
                hidSheetState.Text = "2";
            }
            else if (value == EVMETOR.Common.SheetState.查询)
            {
                hidSheetState.Text = "3";
            }
            else if (value == EVMETOR.Common.SheetState.审核)
            {
                hidSheetState.Text = "4";
            }
            else
            {
                hidSheetState.Text = "0";
            }
        }
    }

    /// <summary>
    /// 单据详情业务逻辑
    /// </summary>
    public SheetManageBLL SheetBll
    {
        // Exposes the same _commSheetBll instance the handlers below use, so content pages call
        // the identical business object.
        get { return this._commSheetBll; }
    }
    /// <summary>
    /// 保存对表头的修改
    /// </summary>
    public bool IsChage
    {
        get
        {
            // Only the text "1", after trimming, counts as changed; empty or any other text reads
            // as false.
            if (hidIsChange.Text.Trim() == "1")
                return true;
            return false;
        }
        set
        {
            if (value)
                hidIsChange.Text = "1";
            else
                hidIsChange.Text = "0";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //ajaxpro2的设置
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_SheetDetailPageNew), this.Page);

        // Runs on every request, including postbacks, so the model must be available before this
        // point each time.
        if (null == SheetModel)
        {
            throw new Exception("子页数据无设置！");
        }

        //库别权限
        if (BasePage.GVar.IsAreaOper && this.Request["menuId"].Trim() == "2202")
        {
            //库区用户，是否有权限
            if (!this._objBranchBll.ExistBranchArear(BasePage.GVar.CBranchAearNo, "0000"))
            {
                // Applies only when the operator is an area operator on menu 2202 and
                // ExistBranchArear returns false for the operator's area and "0000". When that
                // holds, insert, approve and save are all disabled.
                this.btnInsert.Disabled = true;
                this.btnApprove.Disabled = true;
                this.btnSave.Disabled = true;
            }
        }

        // Uses the state decoded from the posted hidSheetState, so the buttons follow the state
        // from the last render, not a fresh default.
        ControlState(CurSheetState);

        // Event subscriptions are not kept across postbacks, so the grid handlers are attached
        // again on every request and before any binding below.
        GridViewEx GridViewEx1 = GetGridViewEx();
        GridViewEx1.Bind += new GridViewEx.BindEventHandler(gvSheet_Bind);
        GridViewEx1.PageDataUpdate += new GridViewEx.PageDataUpdateEventHandler(gvSheet_PageDataUpdate);
        GridViewEx1.RowDataBound += new GridViewRowEventHandler(gvSheet_RowDataBound);

        if (!Page.IsPostBack)
        {
            //是否需要修改数量
            txtQty.Enabled = PubClass.GetSystemValue("sheet_num_edit").Equals("1");
            //检查系统时间
            if (this.CurSheetState == SheetState.添加 && PubClass.GetSystemValue("sheet_change_time").Trim() != "1"
                && this._commSheetBll.CheckSheetOperDate(this.SheetModel.TransNO, System.DateTime.Now))
            {
                // Shown only for a new sheet (添加), only when sheet_change_time is not "1", and
                // only when CheckSheetOperDate reports an existing sheet of this type dated after
                // the current server time. The client function GoToSheetQurey receives the
                // message.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "GoToSheetQurey", "GoToSheetQurey('检测到已经存在操作日期大于当前系统时间的单据，请修改系统时间再操作！');", true);
            }
        }

        // Applies only to the editable states 添加 and 制单 and only while TempSheetNo is empty. The
        // number is therefore assigned once and then kept in the ViewState model on later
        // postbacks.
        if (CurSheetState != SheetState.审核
            && CurSheetState != SheetState.查询
            && CurSheetState != SheetState.查看
            && string.IsNullOrEmpty(this.SheetModel.TempSheetNo))
        {
            // When adding from a temp sheet link, the TEMP_SHEET_NO query value is reused.
            // Otherwise CommonBLL.GetTempSheetNo issues a new number from the TransNO and the
            // operator id.
            if (CurSheetState == SheetState.添加
                && SIString.TryStr(this.Request.QueryString["TEMP_SHEET_NO"]).Trim() != string.Empty)
            {
                //直接从临时单编辑进入
                this.SheetModel.TempSheetNo = SIString.TryStr(this.Request.QueryString["TEMP_SHEET_NO"]).Trim();
            }
            else
            {
                this.SheetModel.TempSheetNo = CommonBLL.GetTempSheetNo(SheetModel.TransNO, BasePage.GVar.OperId);
            }
            // Only the 制单 state records the temp sheet through InsertTemp, together with the real
            // sheet number.
            if (CurSheetState == SheetState.制单)
            {
                //填加临时表t_sheet_temp
                this._commSheetBll.InsertTemp(this.SheetModel.TransNO, SheetModel.TempSheetNo, SheetModel.SheetNo);
            }
        }



        if (!Page.IsPostBack)
        {
            // On the first request the menuId and general query values are trimmed directly, so
            // both must be present in the URL.
            spTitle.InnerText = PubClass.GetBaseName(this.Request.QueryString["menuId"].Trim(), BaseType.单据类型).Replace("&nbsp;", "");

            // A missing or empty SHEET_NO marks a new sheet. The state is forced to 添加, and the
            // operation date and operator name default to now and the current operator.
            if (string.IsNullOrEmpty(this.Request.QueryString["SHEET_NO"]))
            {
                CurSheetState = SheetState.添加;
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.ToString());
                txtOperID.Text = BasePage.GVar.OperName;
            }

            // Example: TransNO "PI", menuId "2202" and general "1" give
            // "PISheetQuery.aspx?menuId=2202&general=1" here, and
            // "PISheet.aspx?menuId=2202&SHEET_NO=&general=1" for the new-sheet URL.
            this.hidReturnUrl.Text = this.SheetModel.TransNO.Trim() + "SheetQuery.aspx?menuId=" + this.Request.QueryString["menuId"].Trim() + "&general=" + this.Request.QueryString["general"].Trim();
            this.hidNewUrl.Text = this.SheetModel.TransNO.Trim() + "Sheet.aspx?menuId=" + this.Request.QueryString["menuId"].Trim() + "&SHEET_NO=&general=" + this.Request.QueryString["general"].Trim();

            //设置明细列键信息
            if (CHPSheetDetail.FindControl("gvStandard") != null)
                ColumnsSettingNew.DefaultSettings(this.Request["menuId"].Trim(), 2, BasePage.GVar.OperId, CHPSheetDetail.FindControl("gvStandard") as GridViewEx);

            // The grid handlers are already wired at this point, so gvSheet_Bind is in place for
            // this first binding.
            GridViewEx1.DataTableBing();
            ShowAndHideControls();
        }

        // Runs on every request, including postbacks, because the control settings and the client
        // scripts it registers are recalculated each time.
        ShowAndHideControls();

        // A postback raised with the master's btnSet client id and a non-empty argument is handled
        // here, by reading the raw form fields, before any control event runs.
        string __EVENTTARGET = this.Request.Params.Get("__EVENTTARGET");
        string __EVENTARGUMENT = this.Request.Params.Get("__EVENTARGUMENT");
        if (__EVENTTARGET == "ctl00_btnSet" && !string.IsNullOrEmpty(__EVENTARGUMENT))
        {
            //修改或者删除按钮的权限
            ExecFunc(__EVENTARGUMENT);
        }

        // Client layout scripts are registered on every request; the header script names the
        // detail grid by its generated id under the master.
        BasePage.RegisterJs2("divHegith", "SetDivHegith(3,'SheetBasic','SheetDetailDiv');", this.Page);

        txtSheetNo.Focus();
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_CHPSheetDetail_gvStandard', 'SheetDetailDiv')", this.Page);
        // hidCopy is only ever set to "1" here; when sheet_on_copy is not "1" it keeps whatever
        // value was posted.
        if (PubClass.GetSystemValue("sheet_on_copy", "0") == "1")
        {
            hidCopy.Text = "1";
        }
        // Font size comes from sheet_font_size and defaults to "13" when that value is absent.
        hidFontSize.Text = PubClass.GetSystemValue("sheet_font_size", "13");

        //打印设计控件隐藏
        btnDesignPrint.Visible = false;
    }

    /// <summary>
    /// 根据子页传递过来的SheetModel.TransNO来判断按钮是否显示
    /// </summary>
    private void ShowAndHideControls()
    {
        //扫描枪是否可用
        if ("PI/PO/RI/DY/SO/SS/RO/CR/AP/DO/DI/OO/IO".IndexOf(SheetModel.TransNO.Trim().ToUpper()) < 0)
        {
            // Membership is tested with IndexOf against a slash-separated list. For example, "PI"
            // is found at 0 and keeps the scan button, while a code not in the list returns -1 and
            // hides it. The first two lists trim and upper-case the code; the import/export list
            // below compares TransNO exactly as stored.
            this.btnScan.Visible = false;
        }

        if ("CR/PD/AO/JK/FC/NG/FG".IndexOf(SheetModel.TransNO.Trim().ToUpper()) >= 0)
        {
            // Returning false from the client click stops the postback, and the registered script
            // greys the reference button out.
            this.imgReference.OnClientClick = "return false";
            BasePage.RegisterJs2("refdisJs", string.Format(@"document.getElementById('{0}').style.color='grey';
                                                document.getElementById('{0}').style.cursor='not-allowed';", this.imgReference.ClientID), this.Page);
        }

        //可以未审核的单据可以导入和导出
        if ("AI/AO/AZ/CP/CS/DX/FC/FG/JK/LY/NG/PB/PD/RC/HB/RP/ZP/FL".IndexOf(SheetModel.TransNO) >= 0)
        {
            // For these sheet types the import and export buttons are hidden, and every import and
            // export link, including the sheet export, has its click cleared.
            this.btnImport.Visible = false;
            this.ImgExport.Visible = false;
            BasePage.RegisterJs2("imexoprJs", @"
                document.getElementById('aImportItemNo').onclick='';
                document.getElementById('aImportItemNo').style.color='grey';
                document.getElementById('aImportItemNo').style.cursor='not-allowed';

                document.getElementById('aImportItemDetail').onclick='';
                document.getElementById('aImportItemDetail').style.color='grey';
                document.getElementById('aImportItemDetail').style.cursor='not-allowed';

                document.getElementById('export_itemno').onclick='';
                document.getElementById('export_itemno').style.color='grey';
                document.getElementById('export_itemno').style.cursor='not-allowed';

                document.getElementById('export_details').onclick='';
                document.getElementById('export_details').style.color='grey';
                document.getElementById('export_details').style.cursor='not-allowed';

                document.getElementById('export_sheet').onclick='';
                document.getElementById('export_sheet').style.color='grey';
                document.getElementById('export_sheet').style.cursor='not-allowed';", this.Page);
        }
        else
        {
            this.btnImport.Visible = true;
            // For the other types, import is hidden and its two links are disabled only when the
            // status label currently reads "已审核"; export stays visible in every case.
            if (this.lblchkStatus.Text == "已审核")
            {
                this.btnImport.Visible = false;
                BasePage.RegisterJs2("imexoprJs", @"
                document.getElementById('aImportItemNo').onclick='';
                document.getElementById('aImportItemNo').style.color='grey';
                document.getElementById('aImportItemNo').style.cursor='not-allowed';

                document.getElementById('aImportItemDetail').onclick='';
                document.getElementById('aImportItemDetail').style.color='grey';
                document.getElementById('aImportItemDetail').style.cursor='not-allowed';
                                ", this.Page);
            }
            this.ImgExport.Visible = true;
        }
        if (SheetModel.TransNO == "PI")
        {
            // When PI sheets must follow a purchase order, adding items, inserting pages or rows,
            // deleting rows and importing are all disabled, each with a tooltip reason.
            if (PubClass.GetSystemValue("must_order").Trim() == "1")
            {
                this.btnItems.Disabled = true;
                this.btnItems.Attributes.Add("Title", "按采购订单收货，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按采购订单收货，不允许增加页！";
                this.ImgPageInsertRow.Enabled = false;
                this.ImgPageInsertRow.ToolTip = "按采购订单收货，不允许增加页！";
                this.ImgDeleteRow.Enabled = false;
                this.ImgDeleteRow.ToolTip = "按采购订单收货，不允许删除商品！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按采购订单收货，不允许导入商品！";
            }
        }
        else if (SheetModel.TransNO == "RO")
        {
            // RO limited to returns by receiving sheet disables adding, page or row insertion and
            // import, but unlike PI it leaves row deletion enabled.
            if (PubClass.GetSystemValue("rtn_by_sheet").Trim() == "1")
            {
                this.btnItems.Disabled = true;
                this.btnItems.Attributes.Add("Title", "按采购收货单退货，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按采购收货单退货，不允许增加页！";
                this.ImgPageInsertRow.Enabled = false;
                this.ImgPageInsertRow.ToolTip = "按采购收货单退货，不允许增加页！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按采购收货单退货，不允许导入商品！";
            }
        }
        else if (SheetModel.TransNO == "SO")
        {
            // SO limited to wholesale orders also disables the scan button, in addition to adding
            // items, inserting and importing.
            if (PubClass.GetSystemValue("ws_by_order").Trim() == "1")
            {
                this.btnItems.Disabled = true;
                this.btnItems.Attributes.Add("Title", "按批发订单销售，不允许增加商品！");
                this.btnScan.Disabled = true;
                this.btnScan.Attributes.Add("Title", "按批发订单销售，不允许增加商品！");
                this.ImgPageInsert.Enabled = false;
                this.ImgPageInsert.ToolTip = "按批发订单销售，不允许增加页！";
                this.ImgPageInsertRow.Enabled = false;
                this.ImgPageInsertRow.ToolTip = "按批发订单销售，不允许增加页！";
                this.btnImport.Enabled = false;
                this.btnImport.ToolTip = "按批发订单销售，不允许导入商品！";
            }
        }
        else if (SheetModel.TransNO == "RI" && PubClass.GetSystemValue("ws_back_by_order").Trim() == "1")
        {
            // RI is restricted only when ws_back_by_order is "1"; the check is folded into the
            // branch condition.
            this.btnItems.Disabled = true;
            this.btnItems.Attributes.Add("Title", "按批发销售单退货，不允许增加商品！");
            this.ImgPageInsert.Enabled = false;
            this.ImgPageInsert.ToolTip = "按批发销售单退货，不允许增加页！";
            this.ImgPageInsertRow.Enabled = false;
            this.ImgPageInsertRow.ToolTip = "按批发销售单退货，不允许增加页！";
            this.btnImport.Enabled = false;
            this.btnImport.ToolTip = "按批发销售单退货，不允许导入商品！";
        }

        //是否可以导入导出
        if (this.Request.QueryString["ComPage"] != null && this.Request.QueryString["ComPage"].ToString() == "1")
        {
            // ComPage=1 runs last and hides import and export whatever the branches above decided.
            // Its script is wrapped in try/catch, so missing link elements are ignored.
            this.btnImport.Visible = false;
            this.ImgExport.Visible = false;
            BasePage.RegisterJs2("comimexoprJs", @"try{

                document.getElementById('aImportItemNo').onclick='';
                document.getElementById('aImportItemNo').style.color='grey';
                document.getElementById('aImportItemNo').style.cursor='not-allowed';

                document.getElementById('export_itemno').onclick='';
                document.getElementById('export_itemno').style.color='grey';
                document.getElementById('export_itemno').style.cursor='not-allowed';

                document.getElementById('aImportItemDetail').onclick='';
                document.getElementById('aImportItemDetail').style.color='grey';
                document.getElementById('aImportItemDetail').style.cursor='not-allowed';

                document.getElementById('export_details').onclick='';
                document.getElementById('export_details').style.color='grey';
                document.getElementById('export_details').style.cursor='not-allowed';

                   //document.getElementById('import_itemno').style.display='none';
                   //document.getElementById('export_itemno').style.display='none';
                   //document.getElementById('import_details').style.display='none';
                   //document.getElementById('export_details').style.display='none';
                    }catch(e){}
                                ", this.Page);
        }

    }

    /// <summary>
    /// PreRender时控制页面的以下内容：
    /// 1.当前页表头的类型
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        // PreRender runs after postback event handlers, so the hidden fields below reflect any
        // SheetModel changes those handlers made.
        GridViewEx GridViewEx1 = GetGridViewEx();

        // A null model empties all three fields; otherwise each null property becomes an empty
        // string on its own.
        if (null == SheetModel)
        {
            this.hidSheetNo.Text = string.Empty;
            this.hidTempSheetNo.Text = string.Empty;
            this.hidTransNO.Text = string.Empty;
        }
        else
        {
            if (SheetModel.SheetNo == null)
            {
                this.hidSheetNo.Text = string.Empty;
            }
            else
            {
                this.hidSheetNo.Text = SheetModel.SheetNo;
            }
            if (SheetModel.TempSheetNo == null)
            {
                this.hidTempSheetNo.Text = string.Empty;
            }
            else
            {
                this.hidTempSheetNo.Text = SheetModel.TempSheetNo;
            }
            if (SheetModel.TransNO == null)
            {
                this.hidTransNO.Text = string.Empty;
            }
            else
            {
                this.hidTransNO.Text = SheetModel.TransNO;
            }
        }

        //判断表格是否有变化
        if (GridViewEx1.IsChange)
        {
            // A grid change only ever sets the flag to true here; this step never clears it.
            IsChage = true;
        }

        //利用PreRender事件处理该事件，解决EidtClickCellField第一次显示DataBase不存在的问题
        if (CurSheetState == SheetState.添加)
            DispalySheetNo(string.Empty);
        else
            DispalySheetNo(this.SheetModel.SheetNo);

        // The base call comes last, so anything handling PreRender sees the identifiers and sheet
        // number already set.
        base.OnPreRender(e);
    }

    /// <summary>
    /// 绑定表格数据
    /// </summary>
    protected void gvSheet_Bind()
    {
        // The detail key depends on the state. In 添加 and 制单, rows come from the temp sheet, except
        // that PD uses the real SheetNo and CR uses "temp|check" (for example, TempSheetNo "T001"
        // and CheckNo "C9" give "T001|C9"). Every other state uses SheetNo.
        GridViewEx gvSheets = GetGridViewEx();
        string sheetNo = string.Empty;
        string checkNo = string.Empty;

        switch (CurSheetState)
        {
            case SheetState.添加:
            case SheetState.制单:
                if (SheetModel.TransNO.Equals("PD"))
                {
                    sheetNo = SheetModel.SheetNo;
                }
                else if (SheetModel.TransNO.Equals("CR"))
                {
                    checkNo = SheetModel.CheckNo;
                    sheetNo = SheetModel.TempSheetNo;
                    sheetNo = string.Format("{0}|{1}", sheetNo, checkNo);
                }
                else
                {
                    sheetNo = SheetModel.TempSheetNo;
                }
                break;
            default:
                sheetNo = SheetModel.SheetNo;
                break;
        }

        //获取单据的总数据条数，为自适应页面大小做准备 
        if ("RP/CP/ZP/".Contains(SheetModel.TransNO.Trim().ToUpper() + "/")
            && CurSheetState.ToString() != SheetState.添加.ToString())
        {
            // For RP, CP and ZP outside 添加, the page size becomes the total row count so every row
            // fits on one page; for example, 37 rows give PageSize 37. A count of zero leaves the
            // page size as it was.
            int allRowCount = CommonBLL.SheetDetailCount(SheetModel.TransNO.Trim(), SheetModel.SheetNo);
            if (allRowCount > 0)
                gvSheets.PageSize = allRowCount;
        }

        // Column settings are loaded into the grid before the paging model is taken from it, so
        // the query runs with this operator's settings for the menu.
        ColumnsSettingNew.GetSettings(this.Request["menuId"].Trim(), 2, BasePage.GVar.OperId, gvSheets);
        PagingBase paging = ColumnsSettingNew.GetPagingModel(gvSheets) as PagingBase;
        paging.GeAllData = true;
        paging.IsNoPrintAllData = true;

        if (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RI")
        {
            // SO and RI pass the whole model and ignore the key computed above. PD adds the
            // current data grant. CS adds a warehouse, DY and DO pass the model, and every other
            // type uses the generic query.
            _commSheetBll.GetItemListSO(SheetModel.TransNO, SheetModel, paging);
        }
        else if (SheetModel.TransNO == "PD")
        {
            _commSheetBll.GetItemListCR(SheetModel.TransNO, sheetNo, paging, BasePage.CurDataGrant);
        }
        else if (SheetModel.TransNO == "CS")
        {
            string WareHouse = string.Empty;
            // The warehouse is read from the nested ucWarehose/txtNO box only when the master
            // itself has no ucWarehose control; if it does, WareHouse stays empty.
            object ctl = this.FindControl("ucWarehose");
            if (ctl == null)
            {
                ctl = this.FindControl("CPHSheetMaster").FindControl("ucWarehose").FindControl("txtNO");
                if (ctl != null)
                    WareHouse = ((TextBox)ctl).Text;
            }
            _commSheetBll.GetItemListCS(SheetModel.TransNO, sheetNo, WareHouse, paging);
        }
        else if (SheetModel.TransNO == "DY")
        {
            _commSheetBll.GetItemListDY(sheetNo, SheetModel, paging);
        }
        else if (SheetModel.TransNO == "DO")
        {
            // DO requires SheetModel to be a t_im_sheet_master. An empty receiving branch is
            // filled from the txtBranchIN box, and that value stays on the model kept in
            // ViewState.
            t_im_sheet_master t_im_sheet_Model = ((t_im_sheet_master)SheetModel);
            if (string.IsNullOrEmpty(t_im_sheet_Model.d_branch_no))
            {
                object ctl = this.FindControl("txtBranchIN");
                if (ctl == null)
                {
                    ctl = this.FindControl("CPHSheetMaster").FindControl("txtBranchIN").FindControl("txtNO");
                    if (ctl != null)
                        t_im_sheet_Model.d_branch_no = ((TextBox)ctl).Text;
                }
            }
            _commSheetBll.GetItemListDO(sheetNo, t_im_sheet_Model, paging);
        }
        else
        {
            _commSheetBll.GetItemList(SheetModel.TransNO, sheetNo, paging);
        }

        if (SheetModel.TransNO == "PI")
        {
            // Adds a computed column, so the result must contain sale_total and sub_amt. For
            // example, sale_total 200 and sub_amt 150 give (200-150)/200 = 0.25, and a sale_total
            // of 0 gives 0 instead of dividing by zero.
            paging.ResultDt.Columns.Add("avg_rate"
                , typeof(decimal)
                , "IIF(sale_total= 0 , 0,  (sale_total-sub_amt) / sale_total )"
                );
        }

        if (SheetModel.TransNO.Trim() == "PX")
        {
            // For PX, the content page must expose a public parameterless SetGridPrice method,
            // which is found and invoked by reflection.
            System.Type type = CHPSheetDetail.Page.GetType();
            System.Reflection.MethodInfo mi = type.GetMethod("SetGridPrice");
            mi.Invoke(CHPSheetDetail.Page, null);
        }

        // For a new JK sheet, the grid's current rows replace the query result, so rows already on
        // screen survive the rebind.
        if (SheetModel.TransNO.Trim() == "JK" && CurSheetState == SheetState.添加 && gvSheets.DtSource != null)
            paging.ResultDt = gvSheets.DtSource;

        // Hands the query result and paging back to the grid.
        ColumnsSettingNew.SetPagingModel(paging, gvSheets);

        if (SheetModel.TransNO.Equals("PD"))
        {
            //盘点时设置选中项
            BasePage.RegisterJs2("initNotChecked", "initNotChecked();", this.Page);
        }
    }

    /// <summary>
    /// 分页修改页面数据
    /// </summary>
    /// <param name="pageData"></param>
    /// <returns></returns>
    public bool gvSheet_PageDataUpdate(DataTable pageData)
    {
        // Returns true to let the page change go ahead and false to stop it. Every path that
        // returns true also sets IsChage.
        GridViewEx gvSheets = GetGridViewEx();

        //盘点单据暂时不处理，因为核对数量是自动生成的
        if (SheetModel.TransNO.Equals("PD"))
        {
            // PD sheets skip the save entirely and still report success.
            IsChage = true;
            return true;
        }

        //如果数据没有改，就不做保存，直接返回
        if (!gvSheets.IsChange)
        {
            // With no grid edits nothing is saved; the flag is still set to true.
            IsChage = true;
            return true;
        }

        // Failure is reported only when PageUpdate returns false and AlterMessage is non-empty. A
        // false result with an empty message falls through and is treated like a success.
        if (!this._commSheetBll.PageUpdate(SheetModel, pageData) && this._commSheetBll.AlterMessage != string.Empty)
        {
            BasePage.Alert(this._commSheetBll.AlterMessage, this.Page);
            return false;
        }

        // Clearing the grid flag after a successful save stops the same edits from being saved
        // again on the next page change.
        gvSheets.IsChange = false;
        IsChage = true;
        return true;
    }

    /// <summary>
    /// 处理编辑框的行为
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSheet_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // In the 查看 state the item picker is not wired at all.
        if (CurSheetState == SheetState.查看)
        {
            return;
        }

        GridViewEx gvSheets = GetGridViewEx();

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string hidControlID = string.Empty;

            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                // Stops at the first cell that has no defined grid column.
                if (i >= gvSheets.Columns.Count)
                    return;

                IDataField myField = gvSheets.Columns[i] as IDataField;
                if (myField != null)
                {
                    // Only an item_no column of type EditClickCellField is wired. Its cell must
                    // hold a TextBox at Controls[0] and a Button at Controls[1].
                    if (myField.ColName.ToLower() == "item_no" && gvSheets.Columns[i] is EditClickCellField)
                    {
                        // The text box's client id is passed to PopWindow as the target for the
                        // chosen item, and TextFocus refocuses that box 300 ms after the popup
                        // opens.
                        hidControlID = e.Row.Cells[i].Controls[0].ClientID;
                        (e.Row.Cells[i].Controls[0] as TextBox).Text.Trim();

                        // PO, PI, RO, SO and SS add the supplier number from the header box to the
                        // picker URL; CR adds the check range and class values; all other types
                        // pass only TransNO.
                        if (SheetModel.TransNO == "PO" || SheetModel.TransNO == "PI" || SheetModel.TransNO == "RO")
                        {
                            //新界面弹框
                            (e.Row.Cells[i].Controls[1] as Button).Attributes.Add("onclick", " PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&SupNo='+document.all.ctl00_CPHSheetMaster_txtSupcustNo_txtNO.value+'&TransNO='+document.all.ctl00_hidTransNO.value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + hidControlID + "');setTimeout(function(){TextFocus('" + hidControlID + "')},300);");
                        }
                        else if (SheetModel.TransNO == "CR")
                        {
                            (e.Row.Cells[i].Controls[1] as Button).Attributes.Add("onclick", " PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&TransNO='+document.all.ctl00_hidTransNO.value+'&CheckRange=' + document.getElementById(\"ctl00_CPHSheetMaster_txtCheckRange\").value + '&CheckClsBrand=' + document.getElementById(\"ctl00_CPHSheetMaster_txtClsId\").value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + hidControlID + "');setTimeout(function(){TextFocus('" + hidControlID + "')},300);");
                        }
                        //挂供应商弹框
                        else if (SheetModel.TransNO.Equals("SO") || SheetModel.TransNO.Equals("SS"))
                        {
                            (e.Row.Cells[i].Controls[1] as Button).Attributes.Add("onclick", " PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&SupNo='+document.all.ctl00_CPHSheetMaster_txtSupcustNo_txtNO.value+'&TransNO='+document.all.ctl00_hidTransNO.value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + hidControlID + "');setTimeout(function(){TextFocus('" + hidControlID + "')},300);");
                        }
                        else
                        {
                            (e.Row.Cells[i].Controls[1] as Button).Attributes.Add("onclick", " PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0&TransNO='+document.all.ctl00_hidTransNO.value,'dialogHeight=442px;dialogWidth=791px;title=商品选择;center=yes; scroll=no; resizable=no; status=no','" + hidControlID + "');setTimeout(function(){TextFocus('" + hidControlID + "')},300);");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 删除临时单据
    /// </summary>
    /// <returns></returns>
    protected bool DeleteTempSheet()
    {
        // Deletes the stored temp record only when a number exists, then always clears
        // TempSheetNo. The next Page_Load in an editable state will then issue a new number.
        if (!string.IsNullOrEmpty(SheetModel.TempSheetNo))
        {
            this._commSheetBll.DeleteTempSheet(this.SheetModel.TransNO, SheetModel.TempSheetNo);
        }
        SheetModel.TempSheetNo = string.Empty;
        return true;
    }

    /// <summary>
    /// Performs the same cleanup as DeleteTempSheet; it is exposed as an AjaxPro method and returns
    /// true on every path.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public bool DeleteTempSheet1()
    {
        if (!string.IsNullOrEmpty(SheetModel.TempSheetNo))
        {
            this._commSheetBll.DeleteTempSheet(this.SheetModel.TransNO, SheetModel.TempSheetNo);
        }
        SheetModel.TempSheetNo = string.Empty;
        return true;
    }

    /// <summary>
    /// 保存前把客户端提交的明细写回明细表格的数据源: hidDetailData holds the edited grid as JSON cells
    /// [{rowIndex, colName, value}]; the detail rows become exactly the rows sent, in rowIndex order.
    /// </summary>
    private void PrepareDetailDataBeforeSave()
    {
        // Does nothing when the grid has no data source or nothing was posted.
        GridViewEx gv = GetGridViewEx();
        string detailData = hidDetailData.Value;
        if (gv.DtSource == null || string.IsNullOrEmpty(detailData))
        {
            return;
        }
        // Backslashes are changed to forward slashes before parsing, so any backslash inside a
        // cell value is stored as "/".
        Newtonsoft.Json.Linq.JArray cells = Newtonsoft.Json.Linq.JArray.Parse(detailData.Replace("\\", "/"));
        DataTable dt = gv.DtSource;
        // Existing rows are dropped first, so rows the client removed do not come back.
        dt.Rows.Clear();
        // Cells are grouped by rowIndex and ordered by it. For example, cells with rowIndex 2, 0
        // and 2 build two rows, row 0 first, and a gap in the indexes creates no empty row.
        foreach (var row in cells.GroupBy(c => (int)c["rowIndex"]).OrderBy(g => g.Key))
        {
            DataRow dr = dt.NewRow();
            foreach (var cell in row)
            {
                string colName = (string)cell["colName"];
                string value = (string)cell["value"];
                // Cells naming a column the table does not have are ignored.
                if (!dt.Columns.Contains(colName))
                {
                    continue;
                }
                Type type = dt.Columns[colName].DataType;
                if (type == typeof(string))
                {
                    dr[colName] = value;
                }
                else if (!string.IsNullOrEmpty(value))
                {
                    // Non-string cells with empty text keep the new row's default. Date columns
                    // use SIString.TryDateTime and store DBNull when it yields null; other types
                    // are parsed with SIString.TryDec and converted to the column type.
                    dr[colName] = type == typeof(DateTime) ? (object)SIString.TryDateTime(value) ?? DBNull.Value : Convert.ChangeType(SIString.TryDec(value), type);
                }
            }
            dt.Rows.Add(dr);
        }
        // Marking the grid changed makes OnPreRender set IsChage and keeps PageDataUpdate from
        // taking its no-change shortcut.
        gv.IsChange = true;
    }

    /// <summary>
    /// 保存前写回明细 (the sheet type does not change how the cells are read).
    /// </summary>
    private void PrepareDetailDataBeforeSave(string transNo)
    {
        // The sheet type is ignored; this overload simply delegates to the parameterless version.
        PrepareDetailDataBeforeSave();
    }
}
