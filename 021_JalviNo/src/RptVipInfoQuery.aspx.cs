/*
 * Runs the member information report. gvRpt_Bind binds the grid for on-screen paging, and
 * PrintSheet repeats the same query with every row for printing. Both take the filter text from
 * the master page's filter box and collect conditions in GetConditions from the query boxes, the
 * operator's scope and data grants. They then pass the login branch, VipManageByArea and the area
 * settings to GetVipInfoQuery, which fills the paging model's ResultDt. The area setting is read
 * from system values once, on first load, and kept in view state for later postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Microsoft.Reporting.WebForms;





    public partial class ProCode_Vip_RptVipInfoQuery : BasePage, EVMETOR.Common.ICommPrint
    {
        /// <summary>
        /// Falls back to 0 until Page_Load has stored the system value in view state.
        /// </summary>
        public string VipManageByArea
        {
            get 
            {
                if (this.ViewState["vip_manage_by_area"] == null)
                {
                    return "0";
                }
                else
                {
                    return this.ViewState["vip_manage_by_area"].ToString();
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //会员属性
                List<BoundFieldEx> lstf = GetVipProColumn();
                // Member attribute columns from GetVipProColumn are appended to the grid on first
                // load.
                foreach (BoundFieldEx bf in lstf)
                {
                    gvRpt.Columns.Add(bf);
                }

                int diffDay = 0;
                // The start date goes back Report_Query_day days when that value is an integer, so
                // 7 gives a start seven days before today; otherwise it goes back one month. The
                // end date is today.
                if (int.TryParse(PubClass.GetSystemValue("Report_Query_day"), out diffDay))
                {
                    this.txtOperDate.Text = DateTime.Now.AddDays(-diffDay).ToString("yyyy-MM-dd");
                }
                else
                {
                    this.txtOperDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                }
                this.txtOperDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
                (Master.FindControl("btnEmail") as HtmlButton).Visible = true;
                this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");
            }
        }

        protected void gvRpt_Bind()
        {
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);
            PagingBase queryList = ColumnsSetting.GetPagingModel(gvRpt);
            TextBox filt = (Master.FindControl("txtFiltrate") as TextBox);
            // The filter box's text becomes a FiltrateWhere only when it is non-empty.
            if (!string.IsNullOrEmpty(filt.Text))
            {
                queryList.FiltrateWhere = CreateFiltrateWhere(filt.Text);
            }
            Dictionary<string, string> conditions = GetConditions();
            RptQueryBll qe = new RptQueryBll();
            // The query writes its result into queryList, which SetPagingModel then hands to the
            // grid.
            qe.GetVipInfoQuery(queryList, conditions, GVar.LoginBranchNo, VipManageByArea, GVar.IsAreaOper, GVar.CBranchAearNo);
            ColumnsSetting.SetPagingModel(queryList, gvRpt);
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetConditions()
        {
            Dictionary<string, string> conditions = new Dictionary<string, string>();
            // Each box adds a condition only when filled, so blank boxes do not narrow the report.
            if (!string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
            {
                conditions.Add("branch_no", this.txtBranch.objNo.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
            {
                conditions.Add("beginDate", this.txtOperDate.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
            {
                conditions.Add("endDate", this.txtOperDate.Text2.Trim());
            }
            if (!string.IsNullOrEmpty(txtCardId.Text.Trim()))
            {
                conditions.Add("card_id", this.txtCardId.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtCardType.objNo.Text.Trim()))
            {
                conditions.Add("card_type", this.txtCardType.objNo.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtCardNo.Text.Trim()))
            {
                conditions.Add("card_no", this.txtCardNo.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtTel.Text.Trim()))
            {
                conditions.Add("mobile", this.txtTel.Text.Trim());
            }

            // IsVipOnly is always added; BranchArea is added only for an area operator logged in
            // at branch 0000.
            conditions.Add("IsVipOnly", GVar.IsVipOnly);//是否只显示会员权限
            if (GVar.IsAreaOper && GVar.LoginBranchNo.Equals("0000"))
            {
                conditions.Add("BranchArea", GVar.CBranchAearNo);
            }
            // GetDataGrantConditions receives the same dictionary by ref, so it can add further
            // entries before it is returned.
            GetDataGrantConditions(ref conditions);
            return conditions;
        }

        public void PrintSheet(object printModel)
        {
            PagingBase queryList = null;
            queryList = ColumnsSetting.GetPagingModel(gvRpt);
            // This is the same query as gvRpt_Bind but with GeAllData set, so the printout holds
            // every matching row rather than the current page.
            queryList.GeAllData = true;
            TextBox filt = (Master.FindControl("txtFiltrate") as TextBox);
            if (!string.IsNullOrEmpty(filt.Text))
            {
                queryList.FiltrateWhere = CreateFiltrateWhere(filt.Text);
            }
            Dictionary<string, string> conditions = GetConditions();
            RptQueryBll qe = new RptQueryBll();
            // The results replace the print model's data. The second report parameter must already
            // exist, because its first value is overwritten with the title 会员查询; the date range
            // text is then added as extra info.
            qe.GetVipInfoQuery(queryList, conditions, GVar.LoginBranchNo, VipManageByArea, GVar.IsAreaOper, GVar.CBranchAearNo);

            (printModel as CommReport).dtdata = queryList.ResultDt;
            (printModel as CommReport).rptParam[1].Values[0] = "会员查询";
            (printModel as CommReport).OtherShowInfo = "日期:" + this.txtOperDate.Text.Trim() + " 至 " + this.txtOperDate.Text2.Trim();
        }
    }
