/*
 * Shows a dialog where the user picks how an order is delivered, by express company or by a
 * delivery staff member, and enters a tracking number, then sends the choice to the web shop
 * service. On load, SetInfo optionally locks the inputs for viewing, shows the order number, runs
 * InitDropItems inside a waiting box to fill both combo boxes, and then restores any saved choice.
 * The radio buttons and the F2/F3 keys switch the visible combo box through
 * radDeliveryType_CheckedChanged, which reads the lists kept in each combo's Tag. On confirm,
 * btnOK_Click writes the inputs into the shared request, calls UpdateOrderDeliver, raises
 * EventUpdateOrderDeliver and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using PubWShopFunc;
using PubShopPos;

namespace PubWShopForm
{
    public partial class FrmWOrderExpress : Form
    {
        /// <summary>
        /// Read-only mode: SetInfo disables every input and the OK button, and KeyDown ignores F2
        /// to F5 and Enter; Escape still works.
        /// </summary>
        private bool _isShow;
        /// <summary>
        /// SetInfo reads the saved delivery choice from this object, and btnOK_Click writes the
        /// user's choice into it before sending it to the service and to the event.
        /// </summary>
        private UpdateOrderDeliverRequest _orderParam;
        /// <summary>
        /// When non-empty, InitDropItems keeps only staff whose branchNos is empty or contains this
        /// value.
        /// </summary>
        private string _branchNo = string.Empty;

        public delegate void EventUpdateOrderDeliverHandler(UpdateOrderDeliverRequest request);

        /// <summary>
        /// Raised by btnOK_Click only after the service reports success, carrying the updated
        /// request.
        /// </summary>
        public event EventUpdateOrderDeliverHandler EventUpdateOrderDeliver;

        /// <summary>
        /// Receives every warning and error text; InitDropItems calls it outside its Invoke blocks.
        /// </summary>
        System.Action<string> _showMsg;

        /// <summary>
        /// isShow is stored only when orderParam is not null, so with a null order the form stays
        /// editable and shows an empty order number.
        /// </summary>
        public FrmWOrderExpress(UpdateOrderDeliverRequest orderParam,System.Action<string> showMsg, bool isShow = false, string branchNo = "")
        {
            InitializeComponent();

            if (orderParam != null)
            {
                _orderParam = orderParam;
                _isShow = isShow;
            }
            _showMsg = showMsg;
            _branchNo = branchNo;
        }

        /// <summary>
        /// The lists are loaded before the saved selection is applied, because SelectedValue can
        /// only match an item once DataSource is bound.
        /// </summary>
        private void SetInfo()
        {
            if (_isShow)
            {
                radDeliveryType1.Enabled = false;
                radDeliveryType2.Enabled = false;
                cboBoxDeliveryType1.Enabled = false;
                cboBoxDeliveryType2.Enabled = false;
                txtBoxExpressNo.Enabled = false;
                btnOK.Enabled = false;
                slDeliveryType.Text = "配送方式：";
            }

            this.labOrder.Text = string.Format("订单编号：{0} ", this._orderParam != null ? (object)this._orderParam.orderno : string.Empty);

            using (var waitingBox = new PubShopPos.FrmWaitingBox(InitDropItems, "正在初始化下拉列表，请稍后......"))
            {
                waitingBox.ShowDialog(this);
            }


            // A delivery_type of 1 selects express delivery and any other positive value selects
            // staff delivery; zero, a negative value or no order falls back to express.
            if (this._orderParam != null && this._orderParam.delivery_type > 0)
            {
                this.radDeliveryType1.Checked = (this._orderParam.delivery_type == 1 ? true : false);
                this.radDeliveryType2.Checked = !this.radDeliveryType1.Checked;
                // Called directly because setting Checked to a value it already has raises no
                // CheckedChanged, so the label and the visible combo would not update; the sender
                // is the checked radio.
                this.radDeliveryType_CheckedChanged(this.radDeliveryType1.Checked ? this.radDeliveryType1 : this.radDeliveryType2, null);

                if (this.radDeliveryType1.Checked)
                {
                    this.slDeliver.Text = "快递公司：";
                    this.cboBoxDeliveryType1.SelectedValue = this._orderParam.express_company;
                    this.cboBoxDeliveryType1.SelectedText = this._orderParam.other_express_company_name;
                }
                else if (this.radDeliveryType2.Checked)
                {
                    this.slDeliver.Text = "配送员：";
                    this.cboBoxDeliveryType2.SelectedValue = this._orderParam.delivery_man;
                }
                this.txtBoxExpressNo.Text = this._orderParam.other_express_no;
            }
            else
            {
                this.radDeliveryType1.Checked = true;
            }
        }

        /// <summary>
        /// Uses one client for both requests, keyed by the order's shop id (empty without an
        /// order). A failed express request only reports its message and continues with staff; a
        /// failed staff request returns without binding the staff combo.
        /// </summary>
        private void InitDropItems(object sender, EventArgs e)
        {
            var client = new WShopClient();
            var shopId = this._orderParam != null ? _orderParam.shopid : string.Empty;

            //获取快递公司信息
            {
                var lstExpress = new List<ExpressCompany>();
                var expressReq = new GetExpressCompanyRequest(shopId);
                var expressRes = client.GetExpressCompany(expressReq);
                if (!expressRes.success)
                {
                    this._showMsg.Invoke(expressRes.message);
                }
                else
                {
                    lstExpress = expressRes.data;
                    // An empty or null list is still bound after the warning, so the combo ends up
                    // empty.
                    if (lstExpress == null || lstExpress.Count <= 0)
                    {
                        this._showMsg.Invoke("快递公司列表没有获取到，请在微商城添加快递公司信息。");
                    }

                    //绑定快递公司
                    this.Invoke(new Action(() =>
                    {
                        cboBoxDeliveryType1.DataSource = lstExpress;
                        cboBoxDeliveryType1.DisplayMember = "expressname";
                        cboBoxDeliveryType1.ValueMember = "Id";
                        cboBoxDeliveryType1.Tag = lstExpress;
                    }));
                }
            }

            //获取所有的配送员信息
            {
                var lstStaff = new List<DeliveryStaffDTO>();
                var staffReq = new GetDeliveryStaffRequest(shopId);
                var staffRes = client.GetDeliveryStaff(staffReq);
                if (!staffRes.success)
                {
                    this._showMsg.Invoke(staffRes.message);
                    return;
                }

                lstStaff = staffRes.data;
                if (lstStaff == null || lstStaff.Count <= 0)
                {
                    this._showMsg.Invoke("配送员列表没有获取到，请在微商城添加配送员信息。");
                }

                if (!string.IsNullOrEmpty(_branchNo) && lstStaff != null)
                {
                    // Example: with _branchNo "01", staff with branchNos "01,02" or with an empty
                    // branchNos are kept, and staff with "03" are dropped.
                    lstStaff = lstStaff.Where(p => string.IsNullOrEmpty(p.branchNos) || p.branchNos.Contains(_branchNo)).ToList();
                }

                //绑定配送员
                this.Invoke(new Action(() =>
                {
                    cboBoxDeliveryType2.DataSource = lstStaff;
                    cboBoxDeliveryType2.DisplayMember = "staff_name";
                    cboBoxDeliveryType2.ValueMember = "Id";
                    // Tag keeps the filtered list, which btnOK_Click searches for the staff name
                    // and phone.
                    cboBoxDeliveryType2.Tag = lstStaff;
                }));
            }
        }

        private void FrmWOrderExpress_Load(object sender, EventArgs e)
        {
            SetInfo();
        }

        private void FrmWOrderExpress_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so these keys reach the form even while a child
            // control has focus.
            switch (e.KeyData)
            {
                case Keys.F2://选择快递配送
                    {
                        if (!this._isShow)
                        {
                            // Both radios are set explicitly and the handler is called, so the
                            // label and the visible combo match the choice.
                            this.radDeliveryType1.Checked = true;
                            this.radDeliveryType2.Checked = false;
                            radDeliveryType_CheckedChanged(radDeliveryType1, e);
                        }
                    }
                    break;
                case Keys.F3://选择配送员配送
                    {
                        if (!this._isShow)
                        {
                            this.radDeliveryType1.Checked = false;
                            this.radDeliveryType2.Checked = true;
                            radDeliveryType_CheckedChanged(radDeliveryType2, e);
                        }
                    }
                    break;
                case Keys.F4://焦点切换至快递选择列表
                    {
                        if (!this._isShow)
                        {
                            // Focuses whichever combo box is currently shown for the selected
                            // delivery type.
                            if (radDeliveryType1.Checked)
                                this.cboBoxDeliveryType1.Focus();
                            else if (radDeliveryType2.Checked)
                                this.cboBoxDeliveryType2.Focus();
                        }
                    }
                    break;
                case Keys.F5://焦点切换至快递单号文本框
                    {
                        if (!this._isShow)
                        {
                            this.txtBoxExpressNo.Focus();
                            this.txtBoxExpressNo.SelectAll();
                        }
                    }
                    break;
                case Keys.Escape:
                    btnCancel_Click(sender, e);
                    break;
                // KeyData equals Keys.Enter only when no modifier key is held.
                case Keys.Enter:
                    if (!this._isShow)
                        btnOK_Click(sender, e);
                    break;
            }
        }

        private void FrmWOrderExpress_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Any state other than the express radio being checked maps to 2, staff delivery.
            this._orderParam.delivery_type = radDeliveryType1.Checked ? 1 : 2;
            if (this._orderParam.delivery_type == 1)
            {
                //设置快递公司
                this._orderParam.express_company = cboBoxDeliveryType1.SelectedValue as long?;
                this._orderParam.other_express_company_name = cboBoxDeliveryType1.Text.Trim();

                //没有选择快递公司
                if (!this._orderParam.express_company.HasValue || this._orderParam.express_company <= 0)
                {
                    this._showMsg.Invoke("没有选择快递公司,请选择快递公司后配送。");
                    return;
                }
            }
            else if (this._orderParam.delivery_type == 2)
            {
                //设置配送员
                this._orderParam.delivery_man = cboBoxDeliveryType2.SelectedValue as long?;

                var staffList = cboBoxDeliveryType2.Tag as List<DeliveryStaffDTO>;
                // Name and phone are copied only when the selected id is found in the list bound
                // to the combo; otherwise the request keeps its previous values.
                if (staffList != null && staffList.Any(s => s.id == this._orderParam.delivery_man))
                {
                    this._orderParam.delivery_man_name = staffList.First(s => s.id == this._orderParam.delivery_man).staff_name;
                    this._orderParam.delivery_tel = staffList.First(s => s.id == this._orderParam.delivery_man).staff_tel;
                }

                //没有选择配送员
                if (!this._orderParam.delivery_man.HasValue || this._orderParam.delivery_man <= 0)
                {
                    this._showMsg.Invoke("没有选择配送员,请选择配送员后配送。");
                    return;
                }
            }

            // isotherexpress is set to 1 for both delivery types, and the tracking number is
            // trimmed, so whitespace alone becomes empty.
            this._orderParam.isotherexpress = 1;
            this._orderParam.other_express_no = txtBoxExpressNo.Text.Trim();
            var res = new WShopClient().UpdateOrderDeliver(this._orderParam);
            if (!res.success)
            {
                this._showMsg.Invoke(res.message);
                return;
            }
            // transmissionStatus is set only when the reply text matches this message exactly.
            if (res.message == "订单已发货！")
                this._orderParam.transmissionStatus = "1";

            this.EventUpdateOrderDeliver.Invoke(this._orderParam);

            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Wired to both radios, so one switch raises it twice; it reads the Checked state rather
        /// than sender, and both calls give the same result. It warns when the list in the visible
        /// combo's Tag is null or empty, which also happens before InitDropItems has bound it.
        /// </summary>
        private void radDeliveryType_CheckedChanged(object sender, EventArgs e)
        {
            if (radDeliveryType1.Checked)
            {
                this.slDeliver.Text = "选择快递公司：";
                this.cboBoxDeliveryType1.Visible = true;
                this.cboBoxDeliveryType2.Visible = false;
                var lstExpress = new List<ExpressCompany>();

                lstExpress = cboBoxDeliveryType1.Tag as List<ExpressCompany>;

                if (lstExpress == null || lstExpress.Count == 0)
                {
                    this._showMsg.Invoke("快递公司信息为空,请在微商城增加快递公司信息。");
                    return;
                }
            }
            else if (radDeliveryType2.Checked)
            {
                this.slDeliver.Text = "选择配送员：";
                this.cboBoxDeliveryType1.Visible = false;
                this.cboBoxDeliveryType2.Visible = true;
                var lstStaff = new List<DeliveryStaffDTO>();

                lstStaff = cboBoxDeliveryType2.Tag as List<DeliveryStaffDTO>;
                if (lstStaff == null || lstStaff.Count == 0)
                {
                    this._showMsg.Invoke("配送员信息为空,请在微商城增加配送员信息。");
                }
            }
        }
    }
}
