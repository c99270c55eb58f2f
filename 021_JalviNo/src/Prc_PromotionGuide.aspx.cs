/*
 * Code-behind state for an ASP.NET page that edits a plan record of type t_rm_plan_master. The
 * master model is kept in ViewState, so it survives postbacks without being stored in the markup.
 * Several yes/no flags are stored as "1" or "0" in server TextBox controls, so they travel with
 * each form post. IsNew and OperType only read flags from ViewState; other code must set them. The
 * rest of the class declares the page's controls, and ASP.NET binds each one by ID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// The getter uses an "as" cast, so it returns null when the "MasterModel" key was never set in
    /// this page's ViewState. It also returns null when the stored object is some other type.
    /// Whatever is assigned must be serializable, or ViewState cannot persist it across the
    /// postback.
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.t_rm_plan_master MasterModel
    {
        get
        {
            return ViewState["MasterModel"] as EVMETOR.ISHOP4.MODEL.t_rm_plan_master;
        }
        set
        {
            ViewState["MasterModel"] = value;
        }
    }

    /// <summary>
    /// The flag lives in the hidDetailDataChange text box rather than ViewState, so its value is
    /// whatever text came back with the form. Only the exact text "1" reads as true. "0", an empty
    /// string or any other text reads as false. The setter writes only "1" or "0", so a set and
    /// then a get round-trip exactly.
    /// </summary>
    public bool IsDetailDataChange
    {
        get
        {
            if (hidDetailDataChange.Text == "1")
                return true;
            return false;
        }

        set
        {
            hidDetailDataChange.Text = value ? "1" : "0";
        }
    }

    /// <summary>
    /// This flag follows the same "1"/"0" text rule as IsDetailDataChange, using hidRightToUpdate
    /// as its store. Any text other than "1" in that box counts as no right to update.
    /// </summary>
    public bool IsRightToUpdate
    {
        get
        {
            if (hidRightToUpdate.Text == "1")
                return true;
            return false;
        }
        set
        {
            hidRightToUpdate.Text = value ? "1" : "0";
        }
    }

    /// <summary>
    /// This flag is backed by hidDelay under the same rule: only the text "1" is true.
    /// </summary>
    public bool IsHidDelay
    {
        get
        {
            if (hidDelay.Text == "1")
                return true;
            return false;
        }
        set
        {
            hidDelay.Text = value ? "1" : "0";
        }
    }

    /// <summary>
    /// The meaning is inverted against the stored text. When ViewState["IsNew"] is the string "1",
    /// the record is not new and the property returns false. When the key is missing, the cast
    /// yields null and the property returns true. For example, a first request with nothing stored
    /// gives IsNew == true. There is no setter, so other code must write ViewState["IsNew"]
    /// directly.
    /// </summary>
    public bool IsNew
    {
        get
        {
            if (ViewState["IsNew"] as string == "1")
                return false;
            else
                return true;
        }
    }

    /// <summary>
    /// This is true only when ViewState["operType"] holds the string "4". If the number 4 were
    /// stored instead of the text, the "as string" cast would give null and the result would be
    /// false. So writers must store text.
    /// </summary>
    public bool OperType
    {
        get { if (this.ViewState["operType"] as string == "4")return true; else return false; }
    }

    //折扣值错误提示信息
    const string disBetweenZeroAndOneAlert = "折扣值必须大于0且小于1！"; 

    EVMETOR.ISHOP4.MODEL.t_rm_plan_shareset _shareSet;
    /// <summary>
    /// The page object is created anew for every request. This field therefore starts as false on
    /// each postback unless code sets it during that request.
    /// </summary>
    bool PlanVipPs = false;
    /// <summary>
    /// Because this field is static, one value is shared by every request and every user in the
    /// application domain. A write during one user's request is seen by all the others until it is
    /// changed again.
    /// </summary>
    public static Boolean isJump = false;

    /// <summary>
    /// Each protected control field is filled by ASP.NET from the markup control whose ID matches
    /// the field name. If a field or an ID is renamed on only one side, the field stays null at run
    /// time.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected HiddenField HIsClose;
    protected Label lbInfo;
    protected HtmlInputButton btnpartStop;
    protected Button btnSave;
    protected Button btnSelectRow;
    protected Button hidbtnSelects;
    protected Button hidbtnSelectsNew;
    protected Button hidbtnItemFilter;
    protected Button hidbtnResetDetail;
    protected Button hidbtnBarcode;
    protected Button hidBtnPubCLSBrand;
    protected Button btnCloseSave;
    protected Button hidItemMode;
    protected TextBox hidtxtSelects;
    protected TextBox hidtxtItemFilter;
    protected TextBox hidtxtSelectsRowID;
    protected TextBox hidtxtSelectsGvlistRowID;
    protected TextBox hidtxtRuleNo;
    protected TextBox hidtxtRangeFlag;
    protected TextBox hidtxtIsModeChange;
    protected TextBox hidCurrentPage;
    /// <summary>
    /// The server-side TextBox Text values in these hidden-state boxes are posted back with the
    /// form. That is what lets the flag properties above keep their values between requests.
    /// </summary>
    protected TextBox hidRightToUpdate;
    protected TextBox hidDelay;
    protected TextBox hidDetailDataChange;
    protected TextBox hidDetailDataExist;
    protected TextBox hidPubDataChange;
    protected TextBox hidPubDataExist;
    protected TextBox hidBranchNoList;
    protected TextBox hidCurMode;
    protected TextBox hidIsDeleteRow;
    protected TextBox hidCurrSelectedRowId;
    protected TextBox hidCurrSelectedSendRowId;
    protected TextBox hidCurrSelectedbrandRowId;
    protected TextBox hidCurrSelectedBClsRowId;
    protected TextBox hidCurrSelecteddtRowId;
    protected TextBox hidSelectItemOrSend;
    protected TextBox hidSelectBrandOrCls;
    protected TextBox hidMubDataExist;
    protected TextBox editItemIndex;
    protected TextBox hidIsSave;
    /// <summary>
    /// HtmlInputText and HtmlInputHidden controls expose their content through the Value property,
    /// not Text. Code that reads them must use Value.
    /// </summary>
    protected HtmlInputText hideFileName;
    protected TextBox hidPubtxtRuleNo;
    protected TextBox hidPubtxtRangeFlag;
    protected TextBox hidPE;
    protected HtmlInputHidden hidApproveFlag;
    protected TextBox hidBarcodes;
    protected Button hidbtnBarcodes;
    protected TextBox hidpc;
    protected TextBox hiditemo;
    protected TextBox hidrowdata;
    protected TextBox hidisCls;
    protected TextBox hidMitem;
    protected TextBox hidruno;
    protected TextBox hidrdo;
    protected TextBox hidotherfige;
    protected TextBox hidArea;
    protected TextBox hidplanno;
    protected Button btnLoadbrand;
    protected TextBox txtPlanNo;
    protected TextBox txtOperName;
    protected TextBox txtPlanName;
    protected TextBox txtOperDate;
    protected TextBox txtPlanMemo;
    protected TextBox txtConfirmName;
    /// <summary>
    /// Controls_UCCalendar, Controls_UCTime and Controls_UCBaseCode are user control types. Their
    /// members are defined with those controls.
    /// </summary>
    protected Controls_UCCalendar txtBeginAndEnd;
    protected TextBox txtConfirmDate;
    protected Controls_UCTime txtTime;
    protected CheckBoxList cblWeek;
    protected TextBox txtStopName;
    protected Controls_UCBaseCode txtVipType;
    protected TextBox txtStopDate;
    protected TextBox txtArea;
    protected HtmlImage txtAreaImg;
    protected TextBox txtBranchList;
    protected HtmlImage txtBranchImg;
    protected HtmlTableRow trYearSeason;
    protected DropDownList ddlYearNo;
    protected DropDownList ddlSeasonId;
    protected CheckBox chkAccFlag;
    protected HtmlTableRow isButton5Show;
    protected Button Button5;
    protected RadioButton rdoSup;
    protected RadioButton rdoSip;
    protected Controls_UCBaseCode txtSupNo;
    protected RadioButton rdoRate;
    protected RadioButton rdoFixed;
    protected RadioButton rdoNoSet;
    protected TextBox txbShareValue;
    protected RadioButton rdoD;
    protected RadioButton rdoP;
    protected RadioButton rdoF;
    protected CheckBox chkM;
    protected RadioButton rdoALL;
    protected RadioButton rdoCLS;
    protected RadioButton rdoBRAND;
    protected RadioButton rdoITEM;
    protected RadioButton rdoAnd;
    protected RadioButton rdoOr;
    protected RadioButton rdoDD;
    protected CheckBox chkDD;
    protected RadioButton rdoDA;
    protected RadioButton rdoDQ;
    protected CheckBox chkDQ;
    protected RadioButton rdoDM;
    protected CheckBox chkDM;
    protected RadioButton rdoMD;
    protected CheckBox chkMD;
    protected RadioButton rdoMA;
    protected RadioButton rdoMQ;
    protected CheckBox chkMQ;
    protected RadioButton rdoDE;
    protected CheckBox chkDE;
    protected RadioButton rdoDF;
    protected CheckBox chkDF;
    protected RadioButton rdoPS;
    protected CheckBox chkPS;
    protected HtmlGenericControl vipPS;
    protected CheckBox chkVipPS;
    protected RadioButton rdoPQ;
    protected CheckBox chkPQ;
    protected RadioButton rdoPE;
    protected RadioButton rdoPG;
    protected CheckBox rdoPGT;
    protected RadioButton rdoMS;
    protected RadioButton rdoMSWO;
    protected RadioButton rdoMTWO;
    protected RadioButton rdoPV;
    protected Label PVText;
    protected RadioButton rdoFS;
    protected RadioButton rdoFR;
    protected RadioButton rdoFI;
    protected RadioButton rdoFN;
    protected RadioButton rdoFP;
    protected RadioButton rdoFG;
    protected CheckBox cbxDouble;
    protected Label lblMms;
    protected RadioButton rdoMP;
    protected RadioButton rdoFT;
    protected RadioButton rdoFH;
    protected RadioButton rdoFA;
    protected RadioButton rdoFC;
    protected RadioButton rdoFU;
    protected RadioButton rdoFK;
    protected RadioButton rdoFSWO;
    protected RadioButton rdoFRWO;
    protected RadioButton rdoFIWO;
    protected RadioButton rdoFGWO;
    protected CheckBox cbxDoubleWO;
    protected Label lblMmsWO;
    protected RadioButton rdoMPWO;
    protected RadioButton rdoFTWO;
    protected RadioButton rdoFHWO;
    protected RadioButton rdoFB;
    protected RadioButton rdoFF;
    protected CheckBox cbxDoubleFF;
    protected Label lblMmsFF;
    protected RadioButton rdoFO;
    protected RadioButton rdoFD;
    protected RadioButton rdoFM;
    protected HtmlTableRow trCls;
    protected Image Image6;
    protected ImageButton ImageButton2;
    protected Button Button3;
    protected Button Button4;
    /// <summary>
    /// The grids use EVMETOR.WebControl.GridViewEx instead of the standard GridView. Their binding
    /// and paging come from that type.
    /// </summary>
    protected EVMETOR.WebControl.GridViewEx gvPubCLS;
    protected HtmlTableRow trBrand;
    protected Image Image3;
    protected ImageButton ImageButton1;
    protected Button Button1;
    protected Button Button2;
    protected EVMETOR.WebControl.GridViewEx gvPubBrand;
    protected EVMETOR.WebControl.GridViewEx gvPubBrandOther;
    protected HtmlTableRow trItem;
    protected Image Image10;
    protected ImageButton ImageButton4;
    protected Button Button8;
    protected Button Button11;
    protected EVMETOR.WebControl.GridViewEx gvItem;
    protected Image Image4;
    /// <summary>
    /// HtmlInputFile carries an uploaded file only when the enclosing form posts as
    /// multipart/form-data. Each such input here is paired with a server Button used to submit the
    /// upload.
    /// </summary>
    protected HtmlInputFile fileUploadItemNo;
    protected ImageButton ImgItemFilter;
    protected ImageButton ImgGridMore;
    protected Button btnUploadItemNo;
    protected Button ImgGridInsert;
    protected Button ImgGridDelete;
    protected UpdatePanel UpdatePanel5;
    protected EVMETOR.WebControl.GridViewEx gvList;
    protected HtmlTableCell importRemark;
    protected Image Image5;
    protected ImageButton ImgGridMoreBrand;
    protected Button ImgGridBrandInsert;
    protected Button ImgGridBrandDelete;
    protected EVMETOR.WebControl.GridViewEx gvBrand;
    protected EVMETOR.WebControl.GridViewEx gvBrandOther;
    protected Image Image2;
    protected Button ImgSetInsert;
    protected Button ImgSetDelete;
    protected EVMETOR.WebControl.GridViewEx gvSetBCls;
    protected Image Image7;
    protected Button Button6;
    protected Button Button7;
    protected EVMETOR.WebControl.GridViewEx GR1;
    protected Image Image1;
    protected HtmlInputFile fileUploadSendItemNo;
    protected Button btnUploadSendItemNo;
    protected ImageButton ImgSendMore;
    protected Button ImgSendInsert;
    protected Button ImgSendDelete;
    protected EVMETOR.WebControl.GridViewEx gvGiftCert;
    protected EVMETOR.WebControl.GridViewEx gvGiftCertOther;
    protected EVMETOR.WebControl.GridViewEx gvSend;
    protected EVMETOR.WebControl.GridViewEx gvSendOther;
    protected HtmlTableRow import0Remark;
    protected Image Image8;
    protected Button Button9;
    protected ImageButton ImageButton3;
    protected Button Button10;
    protected EVMETOR.WebControl.GridViewEx Gridbatch;
    protected Image Image9;
    protected ImageButton ImageItem;
    protected Button btnAddItem;
    protected Button btrDelItem;
    protected EVMETOR.WebControl.GridViewEx GridMItemList;
    protected Image Image11;
    protected HtmlInputFile fileUploadExecItemNo;
    protected Button btnUploadExecItemNo;
    protected ImageButton ImageButton5;
    protected ImageButton ImageButton6;
    protected Button Button13;
    protected Button Button14;
    protected EVMETOR.WebControl.GridViewEx GridExcludeItem;
    protected UpdatePanel UpdatePanel2;
    protected RadioButton rboCheckSale;
    /// <summary>
    /// These HtmlInputText fields are plain HTML inputs with runat=server. As with hideFileName,
    /// code reads their content through Value.
    /// </summary>
    protected HtmlInputText proSale;
    protected RadioButton rboCheckJH;
    protected HtmlInputText proJH;
    protected RadioButton rboCheckJXC;
    protected HtmlInputText proJXC;
    protected RadioButton rboCheckVip;
    protected DropDownList ddlVip;
    protected HtmlInputText proVip;
    protected RadioButton rboCheckZJTJ;
    protected HtmlInputText proZJTJ;
    protected TextBox proNumLen;
    protected Button btnGetData;
    /// <summary>
    /// The controls inside an UpdatePanel post back asynchronously. Only that panel's content is
    /// re-rendered, unless the server code updates other panels explicitly.
    /// </summary>
    protected UpdatePanel UpdatePanel3;
    protected HtmlInputText txtDis;
    protected Button btnDisOK;
    protected UpdatePanel UpdatePanel4;
    /// <summary>
    /// txtNum, like txtDis, is read through Value. btnBatchNumOK is its server-side submit button
    /// within UpdatePanel4.
    /// </summary>
    protected HtmlInputText txtNum;
    protected Button btnBatchNumOK;
}
