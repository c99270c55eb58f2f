namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    using JalviNo.CalteNo.Entity;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class t_rm_gzcustomer_temp {
        public string branch_no { get; set; }
        public string temp_cust_no { get; set; }
        public string cust_name { get; set; }
        public string cust_man { get; set; }
        public string cust_addr { get; set; }
        public string cust_tel { get; set; }
        public string cust_other1 { get; set; }
        public string cust_other2 { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class t_rm_gzcustomer {
        public decimal flow_id { get; set; }
        public string flow_no { get; set; }
        public string branch_no { get; set; }
        public string cust_name { get; set; }
        public string cust_man { get; set; }
        public string cust_addr { get; set; }
        public string cust_tel { get; set; }
        public string cust_other1 { get; set; }
        public string cust_other2 { get; set; }
        public string oper_id { get; set; }
        public System.DateTime oper_date { get; set; }
        public decimal sale_amt { get; set; }
        public string pay_flag { get; set; }
        public string pay_no { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> pay_amt { get; set; }
        public string pay_oper { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> pay_date { get; set; }
        public string com_flag { get; set; }
        public string temp_cust_no { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> payed_amt { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TechnicianInfoDTO))]
    public partial class BaseEntityDTO {
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class TechnicianInfoDTO : BaseEntityDTO {
        private string technician_noField;
        private string technician_nameField;
        private string grade_noField;
        private string grade_nameField;
        private string branch_noField;
        private string branch_nameField;
        private System.Nullable<decimal> deduct_amtField;
        private string memoField;
        public string technician_no {
            get {
                return this.technician_noField;
            }
            set {
                this.technician_noField = value;
            }
        }
        public string technician_name {
            get {
                return this.technician_nameField;
            }
            set {
                this.technician_nameField = value;
            }
        }
        public string grade_no {
            get {
                return this.grade_noField;
            }
            set {
                this.grade_noField = value;
            }
        }
        public string grade_name {
            get {
                return this.grade_nameField;
            }
            set {
                this.grade_nameField = value;
            }
        }
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
            }
        }
        public string branch_name {
            get {
                return this.branch_nameField;
            }
            set {
                this.branch_nameField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> deduct_amt {
            get {
                return this.deduct_amtField;
            }
            set {
                this.deduct_amtField = value;
            }
        }
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class VipAppointmentDto {
        private string vGuidField;
        private string branchNoField;
        private string cardIdField;
        private string vipNameField;
        private string vipTelField;
        private System.DateTime appointmentDateField;
        private string beginDateField;
        private string endDateField;
        private System.DateTime operDateField;
        private string operIdField;
        private System.Nullable<System.DateTime> checkDateField;
        private string checkOperIdField;
        private System.Nullable<System.DateTime> cancelDateField;
        private string cancelOperIdField;
        private System.Nullable<System.DateTime> arriveDateField;
        private string arriveOperIdField;
        private string memoField;
        private ApponintmentStatusEnum apponintmentStatusField;
        private string serverNoField;
        private string serverNameField;
        private string technicianNoField;
        private string technicianNameField;
        public string VGuid {
            get {
                return this.vGuidField;
            }
            set {
                this.vGuidField = value;
            }
        }
        public string BranchNo {
            get {
                return this.branchNoField;
            }
            set {
                this.branchNoField = value;
            }
        }
        public string CardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }
        public string VipName {
            get {
                return this.vipNameField;
            }
            set {
                this.vipNameField = value;
            }
        }
        public string VipTel {
            get {
                return this.vipTelField;
            }
            set {
                this.vipTelField = value;
            }
        }
        public System.DateTime AppointmentDate {
            get {
                return this.appointmentDateField;
            }
            set {
                this.appointmentDateField = value;
            }
        }
        public string BeginDate {
            get {
                return this.beginDateField;
            }
            set {
                this.beginDateField = value;
            }
        }
        public string EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        public System.DateTime OperDate {
            get {
                return this.operDateField;
            }
            set {
                this.operDateField = value;
            }
        }
        public string OperId {
            get {
                return this.operIdField;
            }
            set {
                this.operIdField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> CheckDate {
            get {
                return this.checkDateField;
            }
            set {
                this.checkDateField = value;
            }
        }
        public string CheckOperId {
            get {
                return this.checkOperIdField;
            }
            set {
                this.checkOperIdField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> CancelDate {
            get {
                return this.cancelDateField;
            }
            set {
                this.cancelDateField = value;
            }
        }
        public string CancelOperId {
            get {
                return this.cancelOperIdField;
            }
            set {
                this.cancelOperIdField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ArriveDate {
            get {
                return this.arriveDateField;
            }
            set {
                this.arriveDateField = value;
            }
        }
        public string ArriveOperId {
            get {
                return this.arriveOperIdField;
            }
            set {
                this.arriveOperIdField = value;
            }
        }
        public string Memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }
        public ApponintmentStatusEnum ApponintmentStatus {
            get {
                return this.apponintmentStatusField;
            }
            set {
                this.apponintmentStatusField = value;
            }
        }
        public string ServerNo {
            get {
                return this.serverNoField;
            }
            set {
                this.serverNoField = value;
            }
        }
        public string ServerName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }
        public string TechnicianNo {
            get {
                return this.technicianNoField;
            }
            set {
                this.technicianNoField = value;
            }
        }
        public string TechnicianName {
            get {
                return this.technicianNameField;
            }
            set {
                this.technicianNameField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class RptTaxTicketMasterDTO {
        private long idField;
        private string branch_noField;
        private string sale_flow_noField;
        private string payerField;
        private string checkerField;
        private string saler_addrField;
        private string saler_telField;
        private string saler_bankField;
        private string saler_accountField;
        private string ticket_categoryField;
        private decimal amountField;
        private string card_idField;
        private string memoField;
        private string ticket_noField;
        private string ticket_codeField;
        private System.Nullable<System.DateTime> oper_dateField;
        private string oper_idField;
        private string sale_manField;
        public long Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
            }
        }
        public string sale_flow_no {
            get {
                return this.sale_flow_noField;
            }
            set {
                this.sale_flow_noField = value;
            }
        }
        public string payer {
            get {
                return this.payerField;
            }
            set {
                this.payerField = value;
            }
        }
        public string checker {
            get {
                return this.checkerField;
            }
            set {
                this.checkerField = value;
            }
        }
        public string saler_addr {
            get {
                return this.saler_addrField;
            }
            set {
                this.saler_addrField = value;
            }
        }
        public string saler_tel {
            get {
                return this.saler_telField;
            }
            set {
                this.saler_telField = value;
            }
        }
        public string saler_bank {
            get {
                return this.saler_bankField;
            }
            set {
                this.saler_bankField = value;
            }
        }
        public string saler_account {
            get {
                return this.saler_accountField;
            }
            set {
                this.saler_accountField = value;
            }
        }
        public string ticket_category {
            get {
                return this.ticket_categoryField;
            }
            set {
                this.ticket_categoryField = value;
            }
        }
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        public string card_id {
            get {
                return this.card_idField;
            }
            set {
                this.card_idField = value;
            }
        }
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }
        public string ticket_no {
            get {
                return this.ticket_noField;
            }
            set {
                this.ticket_noField = value;
            }
        }
        public string ticket_code {
            get {
                return this.ticket_codeField;
            }
            set {
                this.ticket_codeField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }
        public string oper_id {
            get {
                return this.oper_idField;
            }
            set {
                this.oper_idField = value;
            }
        }
        public string sale_man {
            get {
                return this.sale_manField;
            }
            set {
                this.sale_manField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class TaxTicketSetDTO {
        private long idField;
        private string branch_noField;
        private decimal taxField;
        private string payerField;
        private string checkerField;
        private string saler_addrField;
        private string saler_telField;
        private string saler_bankField;
        private string saler_accountField;
        public long Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
            }
        }
        public decimal tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
            }
        }
        public string payer {
            get {
                return this.payerField;
            }
            set {
                this.payerField = value;
            }
        }
        public string checker {
            get {
                return this.checkerField;
            }
            set {
                this.checkerField = value;
            }
        }
        public string saler_addr {
            get {
                return this.saler_addrField;
            }
            set {
                this.saler_addrField = value;
            }
        }
        public string saler_tel {
            get {
                return this.saler_telField;
            }
            set {
                this.saler_telField = value;
            }
        }
        public string saler_bank {
            get {
                return this.saler_bankField;
            }
            set {
                this.saler_bankField = value;
            }
        }
        public string saler_account {
            get {
                return this.saler_accountField;
            }
            set {
                this.saler_accountField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public partial class t_rm_vip_info {
        public string card_id { get; set; }
        public string card_no { get; set; }
        public string card_type { get; set; }
        public string vip_name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> use_num { get; set; }
        public int consum_count { get; set; }
        public decimal acc_num { get; set; }
        public decimal dec_num { get; set; }
        public string social_id { get; set; }
        public string residual_amt { get; set; }
        public char card_status { get; set; }
        public string card_pass { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> birthday { get; set; }
        public string bth_flag { get; set; }
        public string vip_tel { get; set; }
        public string company { get; set; }
        public string memo { get; set; }
        public string mobile { get; set; }
        public string type_name { get; set; }
        public string sale_way { get; set; }
        public decimal discount { get; set; }
        public string price_type { get; set; }
        public string acc_flag { get; set; }
        public string saving_flag { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> vip_start_date { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> vip_end_date { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> consum_amt { get; set; }
        public string favor { get; set; }
        public string sale_id { get; set; }
        public string father_card { get; set; }
        public string vip_email { get; set; }
        public string vip_sex { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> vip_tax { get; set; }
        public string oper_id { get; set; }
        public string oper_date { get; set; }
        public string branch_no { get; set; }
        public string sav_start_date { get; set; }
        public string sav_end_date { get; set; }
        public string vip_credentials { get; set; }
        public string vip_add { get; set; }
        public string vip_zip { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> save_amt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> now_acc_num { get; set; }
        public string pass { get; set; }
        public decimal item_amt { get; set; }
        public string source_card_id { get; set; }
        public string marriage { get; set; }
        public string homeplace { get; set; }
        public string reg_place { get; set; }
        public string live_place { get; set; }
        public string duty { get; set; }
        public string degree { get; set; }
        public string salary_level { get; set; }
        public string nation { get; set; }
        public decimal height { get; set; }
        public decimal weight { get; set; }
        public string blood_type { get; set; }
        public string vip_work { get; set; }
        public string vip_intent { get; set; }
        public string photo { get; set; }
        public string picture_type { get; set; }
        public string vip_add1 { get; set; }
        public string vip_add2 { get; set; }
        public string annex_property1 { get; set; }
        public string annex_property2 { get; set; }
        public string annex_property3 { get; set; }
        public string annex_property4 { get; set; }
        public string annex_property5 { get; set; }
        public string annex_property6 { get; set; }
        public string annex_property7 { get; set; }
        public string annex_property8 { get; set; }
        public string annex_property9 { get; set; }
        public string annex_property10 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> vip_spec_date1 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> vip_spec_date2 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> vip_spec_date3 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> modify_date { get; set; }
        public string com_flag { get; set; }
        public string modify_oper { get; set; }
        public string vip_zjm { get; set; }
        public string referrer_id { get; set; }
        public string face_id { get; set; }
    }
}
