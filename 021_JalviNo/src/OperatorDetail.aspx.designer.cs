public partial class ProCode_Adm_OperatorDetail
{
    protected global::System.Web.UI.WebControls.HiddenField HisSave;

    protected global::System.Web.UI.WebControls.TextBox OPSTATE;

    protected global::System.Web.UI.WebControls.Button btnDataGrant;

    protected global::System.Web.UI.WebControls.Button btnMacGrant;

    protected global::System.Web.UI.WebControls.Button btnMarketingInfo;

    protected global::System.Web.UI.WebControls.Button btnOperatorInfo;

    protected global::System.Web.UI.WebControls.Button btnPosGrant;

    protected global::System.Web.UI.WebControls.Button btnPriceGrant;

    protected global::System.Web.UI.WebControls.Button btnServiceGrant;

    protected global::System.Web.UI.WebControls.Button btnUnBindwxlogin;

    protected global::System.Web.UI.WebControls.CheckBox cb1;

    protected global::System.Web.UI.WebControls.CheckBox cb10;

    protected global::System.Web.UI.WebControls.CheckBox cb11;

    protected global::System.Web.UI.WebControls.CheckBox cb12;

    protected global::System.Web.UI.WebControls.CheckBox cb13;

    protected global::System.Web.UI.WebControls.CheckBox cb14;

    protected global::System.Web.UI.WebControls.CheckBox cb15;

    protected global::System.Web.UI.WebControls.CheckBox cb16;

    protected global::System.Web.UI.WebControls.CheckBox cb17;

    protected global::System.Web.UI.WebControls.CheckBox cb18;

    protected global::System.Web.UI.WebControls.CheckBox cb19;

    protected global::System.Web.UI.WebControls.CheckBox cb2;

    protected global::System.Web.UI.WebControls.CheckBox cb20;

    protected global::System.Web.UI.WebControls.CheckBox cb21;

    protected global::System.Web.UI.WebControls.CheckBox cb22;

    protected global::System.Web.UI.WebControls.CheckBox cb23;

    protected global::System.Web.UI.WebControls.CheckBox cb24;

    protected global::System.Web.UI.WebControls.CheckBox cb25;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb26;

    protected global::System.Web.UI.WebControls.CheckBox cb27;

    protected global::System.Web.UI.WebControls.CheckBox cb28;

    protected global::System.Web.UI.WebControls.CheckBox cb29;

    protected global::System.Web.UI.WebControls.CheckBox cb3;

    protected global::System.Web.UI.WebControls.CheckBox cb30;

    protected global::System.Web.UI.WebControls.CheckBox cb31;

    protected global::System.Web.UI.WebControls.CheckBox cb32;

    protected global::System.Web.UI.WebControls.CheckBox cb33;

    protected global::System.Web.UI.WebControls.CheckBox cb34;

    protected global::System.Web.UI.WebControls.CheckBox cb35;

    protected global::System.Web.UI.WebControls.CheckBox cb36;

    protected global::System.Web.UI.WebControls.CheckBox cb37;

    protected global::System.Web.UI.WebControls.CheckBox cb38;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb39;

    protected global::System.Web.UI.WebControls.CheckBox cb4;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb40;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb41;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb42;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb43;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb44;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb45;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb46;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb47;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cb48;

    protected global::System.Web.UI.WebControls.CheckBox cb49;

    protected global::System.Web.UI.WebControls.CheckBox cb5;

    protected global::System.Web.UI.WebControls.CheckBox cb50;

    protected global::System.Web.UI.WebControls.CheckBox cb51;

    protected global::System.Web.UI.WebControls.CheckBox cb52;

    protected global::System.Web.UI.WebControls.CheckBox cb53;

    protected global::System.Web.UI.WebControls.CheckBox cb54;

    protected global::System.Web.UI.WebControls.CheckBox cb55;

    protected global::System.Web.UI.WebControls.CheckBox cb56;

    protected global::System.Web.UI.WebControls.CheckBox cb57;

    protected global::System.Web.UI.WebControls.CheckBox cb58;

    protected global::System.Web.UI.WebControls.CheckBox cb59;

    protected global::System.Web.UI.WebControls.CheckBox cb6;

    protected global::System.Web.UI.WebControls.CheckBox cb60;

    protected global::System.Web.UI.WebControls.CheckBox cb61;

    protected global::System.Web.UI.WebControls.CheckBox cb62;

    protected global::System.Web.UI.WebControls.CheckBox cb63;

    protected global::System.Web.UI.WebControls.CheckBox cb64;

    protected global::System.Web.UI.WebControls.CheckBox cb65;

    protected global::System.Web.UI.WebControls.CheckBox cb7;

    protected global::System.Web.UI.WebControls.CheckBox cb8;

    protected global::System.Web.UI.WebControls.CheckBox cb9;

    protected global::System.Web.UI.WebControls.CheckBox cbBuyerFlag;

    protected global::System.Web.UI.WebControls.CheckBox cbCashierFlag;

    protected global::System.Web.UI.WebControls.CheckBox cbLicesen;

    protected global::System.Web.UI.WebControls.CheckBox cbMacApprovalFlag;

    protected global::System.Web.UI.WebControls.CheckBox cbOtherStockFlag;

    protected global::System.Web.UI.WebControls.CheckBox cbSalesmanFlag;

    protected global::System.Web.UI.WebControls.CheckBox cbStockFlag;

    protected global::System.Web.UI.WebControls.CheckBox cbavgguest;

    protected global::System.Web.UI.WebControls.CheckBox cbgross;

    protected global::System.Web.UI.WebControls.CheckBox cbguossamount;

    protected global::System.Web.UI.WebControls.CheckBox cbguossma;

    protected global::System.Web.UI.WebControls.CheckBox cbsale;

    protected global::System.Web.UI.WebControls.CheckBox cbsalezoushi;

    protected global::System.Web.UI.WebControls.CheckBox cbsumguest;

    protected global::System.Web.UI.WebControls.CheckBox cbvipguest;

    protected global::System.Web.UI.WebControls.CheckBox cbxAdd;

    protected global::System.Web.UI.WebControls.CheckBox chkAudit;

    protected global::System.Web.UI.WebControls.CheckBox chkUseDataGrant;

    protected global::System.Web.UI.WebControls.CheckBox chkUseServiceGrant;

    protected global::System.Web.UI.WebControls.CheckBox chkapplogin;

    protected global::System.Web.UI.WebControls.CheckBox chkwxlogin;

    protected global::System.Web.UI.WebControls.CheckBox ckSaleman;

    protected global::System.Web.UI.WebControls.CheckBox ckSuperFlag;

    protected global::System.Web.UI.WebControls.CheckBox ckTch;

    protected global::System.Web.UI.WebControls.CheckBox ckbAlterMemberSalesperson;

    protected global::System.Web.UI.WebControls.CheckBox ckbDecFlag;

    protected global::System.Web.UI.WebControls.CheckBox ckbHomeDr;

    protected global::System.Web.UI.WebControls.DropDownList ddlDataGrantType;

    protected global::System.Web.UI.WebControls.DropDownList ddlOperStatus;

    protected global::EVMETOR.WebControl.GridViewEx gvDataGrantType;

    protected global::EVMETOR.WebControl.GridViewEx gvMacGrant;

    protected global::EVMETOR.WebControl.GridViewEx gvServiceGrantType;

    protected global::System.Web.UI.WebControls.HiddenField hidRefreshid;

    protected global::System.Web.UI.WebControls.TextBox hidbranchtype;

    protected global::System.Web.UI.WebControls.TextBox hidoperId;

    protected global::System.Web.UI.WebControls.Label lblConfirmPwd;

    protected global::System.Web.UI.WebControls.Label lblTitle;

    protected global::System.Web.UI.WebControls.CheckBox r1;

    protected global::System.Web.UI.WebControls.CheckBox r2;

    protected global::System.Web.UI.WebControls.CheckBox r3;

    protected global::System.Web.UI.WebControls.CheckBox r4;

    protected global::System.Web.UI.WebControls.CheckBox r5;

    protected global::System.Web.UI.WebControls.CheckBox r6;

    protected global::Controls_UCBaseCode srcOperId;

    protected global::Controls_UCBaseCode txtBranchArea;

    protected global::Controls_UCBaseCode txtBranchNo;

    protected global::System.Web.UI.WebControls.TextBox txtCashierDctAll;

    protected global::System.Web.UI.WebControls.TextBox txtCashierDctOne;

    protected global::System.Web.UI.WebControls.TextBox txtConfirmPwd;

    protected global::System.Web.UI.WebControls.TextBox txtDiscount;

    protected global::System.Web.UI.WebControls.TextBox txtLastTime;

    protected global::System.Web.UI.WebControls.TextBox txtOpenId;

    protected global::System.Web.UI.WebControls.TextBox txtOperatorID;

    protected global::System.Web.UI.WebControls.TextBox txtOperatorMobile;

    protected global::System.Web.UI.WebControls.TextBox txtOperatorName;

    protected global::System.Web.UI.WebControls.TextBox txtOperatorPwd;

    protected global::Controls_UCBaseCode txtRole;

    protected global::System.Web.UI.WebControls.TextBox txtSaveDiscount;

    protected global::Controls_UCBaseCode ucSaleman;

    protected global::Controls_UCBaseCode ucTch;
}
