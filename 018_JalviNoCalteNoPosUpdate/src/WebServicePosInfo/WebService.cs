namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    using JalviNo.CalteNo.Entity;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class t_im_sheet_master {
        
        private string sheet_noField;
        
        private string trans_noField;
        
        private string db_noField;
        
        private string branch_noField;
        
        private string d_branch_noField;

        private string voucher_noField;

        private string supcust_noField;

        private string coin_noField;

        private string pay_wayField;
        
        private System.Nullable<System.DateTime> pay_dateField;
        
        private string dept_idField;
        
        private string dept_flagField;

        private string approve_flagField;

        private string other_appr_flagField;

        private System.Nullable<System.DateTime> other_appr_dateField;

        private System.Nullable<System.DateTime> oper_dateField;

        private System.Nullable<System.DateTime> work_dateField;

        private string order_manField;

        private string oper_idField;

        private string confirm_manField;

        private string other_appr_manField;

        private string sale_wayField;

        private string reverse_flagField;

        private string reverse_sheetField;

        private string direct_flagField;

        private string trans_flagField;

        private string acct_flagField;

        private string other1Field;

        private string other2Field;

        private string other3Field;

        private System.Nullable<decimal> sheet_amtField;

        private string branch_flagField;

        private string com_flagField;

        private string order_statusField;

        private string area_appr_flagField;

        private System.Nullable<System.DateTime> area_appr_dateField;

        private string area_appr_manField;

        private string memoField;

        private string audit_statusField;

        private string reason_noField;
        
        private t_im_sheet_detail[] detailListField;
        
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }
        
        public string trans_no {
            get {
                return this.trans_noField;
            }
            set {
                this.trans_noField = value;
            }
        }
        
        public string db_no {
            get {
                return this.db_noField;
            }
            set {
                this.db_noField = value;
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
        
        public string d_branch_no {
            get {
                return this.d_branch_noField;
            }
            set {
                this.d_branch_noField = value;
            }
        }
        
        public string voucher_no {
            get {
                return this.voucher_noField;
            }
            set {
                this.voucher_noField = value;
            }
        }
        
        public string supcust_no {
            get {
                return this.supcust_noField;
            }
            set {
                this.supcust_noField = value;
            }
        }
        
        public string coin_no {
            get {
                return this.coin_noField;
            }
            set {
                this.coin_noField = value;
            }
        }
        
        public string pay_way {
            get {
                return this.pay_wayField;
            }
            set {
                this.pay_wayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> pay_date {
            get {
                return this.pay_dateField;
            }
            set {
                this.pay_dateField = value;
            }
        }
        
        public string dept_id {
            get {
                return this.dept_idField;
            }
            set {
                this.dept_idField = value;
            }
        }
        
        public string dept_flag {
            get {
                return this.dept_flagField;
            }
            set {
                this.dept_flagField = value;
            }
        }
        
        public string approve_flag {
            get {
                return this.approve_flagField;
            }
            set {
                this.approve_flagField = value;
            }
        }
        
        public string other_appr_flag {
            get {
                return this.other_appr_flagField;
            }
            set {
                this.other_appr_flagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> other_appr_date {
            get {
                return this.other_appr_dateField;
            }
            set {
                this.other_appr_dateField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> work_date {
            get {
                return this.work_dateField;
            }
            set {
                this.work_dateField = value;
            }
        }
        
        public string order_man {
            get {
                return this.order_manField;
            }
            set {
                this.order_manField = value;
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
        
        public string confirm_man {
            get {
                return this.confirm_manField;
            }
            set {
                this.confirm_manField = value;
            }
        }
        
        public string other_appr_man {
            get {
                return this.other_appr_manField;
            }
            set {
                this.other_appr_manField = value;
            }
        }
        
        public string sale_way {
            get {
                return this.sale_wayField;
            }
            set {
                this.sale_wayField = value;
            }
        }
        
        public string reverse_flag {
            get {
                return this.reverse_flagField;
            }
            set {
                this.reverse_flagField = value;
            }
        }
        
        public string reverse_sheet {
            get {
                return this.reverse_sheetField;
            }
            set {
                this.reverse_sheetField = value;
            }
        }
        
        public string direct_flag {
            get {
                return this.direct_flagField;
            }
            set {
                this.direct_flagField = value;
            }
        }
        
        public string trans_flag {
            get {
                return this.trans_flagField;
            }
            set {
                this.trans_flagField = value;
            }
        }
        
        public string acct_flag {
            get {
                return this.acct_flagField;
            }
            set {
                this.acct_flagField = value;
            }
        }
        
        public string other1 {
            get {
                return this.other1Field;
            }
            set {
                this.other1Field = value;
            }
        }
        
        public string other2 {
            get {
                return this.other2Field;
            }
            set {
                this.other2Field = value;
            }
        }
        public string other3 {
            get {
                return this.other3Field;
            }
            set {
                this.other3Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sheet_amt {
            get {
                return this.sheet_amtField;
            }
            set {
                this.sheet_amtField = value;
            }
        }
        
        public string branch_flag {
            get {
                return this.branch_flagField;
            }
            set {
                this.branch_flagField = value;
            }
        }
        
        public string com_flag {
            get {
                return this.com_flagField;
            }
            set {
                this.com_flagField = value;
            }
        }
        
        public string order_status {
            get {
                return this.order_statusField;
            }
            set {
                this.order_statusField = value;
            }
        }
        
        public string area_appr_flag {
            get {
                return this.area_appr_flagField;
            }
            set {
                this.area_appr_flagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> area_appr_date {
            get {
                return this.area_appr_dateField;
            }
            set {
                this.area_appr_dateField = value;
            }
        }
        
        public string area_appr_man {
            get {
                return this.area_appr_manField;
            }
            set {
                this.area_appr_manField = value;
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
        
        public string audit_status {
            get {
                return this.audit_statusField;
            }
            set {
                this.audit_statusField = value;
            }
        }
        
        public string reason_no {
            get {
                return this.reason_noField;
            }
            set {
                this.reason_noField = value;
            }
        }
        
        public t_im_sheet_detail[] detailList {
            get {
                return this.detailListField;
            }
            set {
                this.detailListField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    public class t_rm_vip_storedinfo {
        
        private string server_noField;
        
        private string server_idField;
        
        private string server_nameField;
        
        private System.Nullable<decimal> consum_amtField;
        
        private System.Nullable<int> consum_countField;
        
        private System.Nullable<int> valid_daysField;
        
        private string branch_noField;
        
        private string stored_flagField;
        
        private string stop_flagField;
        
        private string memoField;
        
        private string begin_flagField;
        
        public string server_no {
            get {
                return this.server_noField;
            }
            set {
                this.server_noField = value;
            }
        }
        
        public string server_id {
            get {
                return this.server_idField;
            }
            set {
                this.server_idField = value;
            }
        }
        
        public string server_name {
            get {
                return this.server_nameField;
            }
            set {
                this.server_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> consum_amt {
            get {
                return this.consum_amtField;
            }
            set {
                this.consum_amtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> consum_count {
            get {
                return this.consum_countField;
            }
            set {
                this.consum_countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> valid_days {
            get {
                return this.valid_daysField;
            }
            set {
                this.valid_daysField = value;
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
        
        public string stored_flag {
            get {
                return this.stored_flagField;
            }
            set {
                this.stored_flagField = value;
            }
        }
        
        public string stop_flag {
            get {
                return this.stop_flagField;
            }
            set {
                this.stop_flagField = value;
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
        
        public string begin_flag {
            get {
                return this.begin_flagField;
            }
            set {
                this.begin_flagField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class t_rm_vip_stored_saleflow {
        
        private string flow_noField;
        
        private string sheet_noField;
        
        private string branch_noField;
        
        private string server_noField;
        
        private string approve_flagField;
        
        private string oper_idField;
        
        private System.DateTime oper_dateField;
        
        private string confirm_manField;
        
        private System.DateTime approve_dateField;
        
        private string sale_wayField;
        
        private int consume_countField;
        
        private System.Nullable<decimal> consume_amtField;
        
        private string sale_manField;
        
        private string memoField;
        
        private string stored_flagField;
        
        public string flow_no {
            get {
                return this.flow_noField;
            }
            set {
                this.flow_noField = value;
            }
        }
        
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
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
        
        public string server_no {
            get {
                return this.server_noField;
            }
            set {
                this.server_noField = value;
            }
        }
        
        public string approve_flag {
            get {
                return this.approve_flagField;
            }
            set {
                this.approve_flagField = value;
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
        
        public System.DateTime oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }
        
        public string confirm_man {
            get {
                return this.confirm_manField;
            }
            set {
                this.confirm_manField = value;
            }
        }
        
        public System.DateTime approve_date {
            get {
                return this.approve_dateField;
            }
            set {
                this.approve_dateField = value;
            }
        }
        
        public string sale_way {
            get {
                return this.sale_wayField;
            }
            set {
                this.sale_wayField = value;
            }
        }
        
        public int consume_count {
            get {
                return this.consume_countField;
            }
            set {
                this.consume_countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> consume_amt {
            get {
                return this.consume_amtField;
            }
            set {
                this.consume_amtField = value;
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
        
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }
        
        public string stored_flag {
            get {
                return this.stored_flagField;
            }
            set {
                this.stored_flagField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    public class JiCiPackageRetOrderDTO {
        
        private t_rm_vip_stored_saleflow[] sflowsField;
        
        private string sheet_noField;
        
        private System.Nullable<decimal> ret_order_amtField;
        
        private System.Nullable<decimal> real_ret_order_amtField;
        
        private string card_idField;
        
        private string branch_noField;
        
        private string oper_idField;
        
        public t_rm_vip_stored_saleflow[] sflows {
            get {
                return this.sflowsField;
            }
            set {
                this.sflowsField = value;
            }
        }
        
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ret_order_amt {
            get {
                return this.ret_order_amtField;
            }
            set {
                this.ret_order_amtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> real_ret_order_amt {
            get {
                return this.real_ret_order_amtField;
            }
            set {
                this.real_ret_order_amtField = value;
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
        
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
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
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class t_rm_vip_stored {
        
        private string flow_idField;
        
        private string package_noField;
        
        private string sheet_noField;
        
        private string branch_noField;
        
        private string server_type_codeField;
        
        private string code_nameField;
        
        private string server_noField;
        
        private string server_nameField;
        
        private int tot_numField;
        
        private System.Nullable<decimal> tot_moneyField;
        
        private System.Nullable<decimal> real_moneyField;
        
        private System.Nullable<decimal> fav_moneyField;
        
        private System.Nullable<decimal> ret_numField;
        
        private System.Nullable<decimal> ret_moneyField;
        
        private string sale_manField;
        
        private string sale_nameField;
        
        private string approve_flagField;
        
        private string oper_idField;
        
        private System.Nullable<System.DateTime> oper_dateField;
        
        private string confirm_manField;
        
        private System.Nullable<System.DateTime> approve_dateField;
        
        private string memoField;
        
        private string cust_noField;
        
        private string cust_nameField;
        
        private System.Nullable<System.DateTime> valid_dateField;
        
        private System.Nullable<decimal> valid_daysField;
        
        private string tel_noField;
        
        private string card_idField;
        
        private string pay_wayField;
        
        private string stored_flagField;
        
        private System.Nullable<decimal> send_numField;
        
        private string otherField;
        
        private System.Nullable<int> bonus_typeField;
        
        private System.Nullable<decimal> bonus_valueField;
        
        private System.Nullable<decimal> cost_amtField;
        
        private System.Nullable<decimal> single_cost_amtField;

        public string flow_id {
            get {
                return this.flow_idField;
            }
            set {
                this.flow_idField = value;
            }
        }
        
        public string package_no {
            get {
                return this.package_noField;
            }
            set {
                this.package_noField = value;
            }
        }
        
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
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
        
        public string server_type_code {
            get {
                return this.server_type_codeField;
            }
            set {
                this.server_type_codeField = value;
            }
        }
        
        public string code_name {
            get {
                return this.code_nameField;
            }
            set {
                this.code_nameField = value;
            }
        }
        
        public string server_no {
            get {
                return this.server_noField;
            }
            set {
                this.server_noField = value;
            }
        }
        
        public string server_name {
            get {
                return this.server_nameField;
            }
            set {
                this.server_nameField = value;
            }
        }
        
        public int tot_num {
            get {
                return this.tot_numField;
            }
            set {
                this.tot_numField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> tot_money {
            get {
                return this.tot_moneyField;
            }
            set {
                this.tot_moneyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> real_money {
            get {
                return this.real_moneyField;
            }
            set {
                this.real_moneyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> fav_money {
            get {
                return this.fav_moneyField;
            }
            set {
                this.fav_moneyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ret_num {
            get {
                return this.ret_numField;
            }
            set {
                this.ret_numField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ret_money {
            get {
                return this.ret_moneyField;
            }
            set {
                this.ret_moneyField = value;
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
        
        public string sale_name {
            get {
                return this.sale_nameField;
            }
            set {
                this.sale_nameField = value;
            }
        }
        
        public string approve_flag {
            get {
                return this.approve_flagField;
            }
            set {
                this.approve_flagField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }
        
        public string confirm_man {
            get {
                return this.confirm_manField;
            }
            set {
                this.confirm_manField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> approve_date {
            get {
                return this.approve_dateField;
            }
            set {
                this.approve_dateField = value;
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
        
        public string cust_no {
            get {
                return this.cust_noField;
            }
            set {
                this.cust_noField = value;
            }
        }
        
        public string cust_name {
            get {
                return this.cust_nameField;
            }
            set {
                this.cust_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> valid_date {
            get {
                return this.valid_dateField;
            }
            set {
                this.valid_dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> valid_days {
            get {
                return this.valid_daysField;
            }
            set {
                this.valid_daysField = value;
            }
        }
        
        public string tel_no {
            get {
                return this.tel_noField;
            }
            set {
                this.tel_noField = value;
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
        
        public string pay_way {
            get {
                return this.pay_wayField;
            }
            set {
                this.pay_wayField = value;
            }
        }
        
        public string stored_flag {
            get {
                return this.stored_flagField;
            }
            set {
                this.stored_flagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> send_num {
            get {
                return this.send_numField;
            }
            set {
                this.send_numField = value;
            }
        }
        
        public string other {
            get {
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> bonus_type {
            get {
                return this.bonus_typeField;
            }
            set {
                this.bonus_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> bonus_value {
            get {
                return this.bonus_valueField;
            }
            set {
                this.bonus_valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> cost_amt {
            get {
                return this.cost_amtField;
            }
            set {
                this.cost_amtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> single_cost_amt {
            get {
                return this.single_cost_amtField;
            }
            set {
                this.single_cost_amtField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    public class t_rm_vip_stored_item {
        
        private string flow_idField;
        
        private string sheet_noField;
        
        private string server_noField;
        
        private string item_noField;
        
        private string real_qtyField;
        
        private string valid_priceField;
        
        private string sub_amtField;
        
        private string item_barcodeField;
        
        private string produce_dateField;
        
        private string valid_dateField;
        
        private string sale_idField;
        
        public t_rm_vip_stored_item() {
            this.real_qtyField = "0";
            this.valid_priceField = "0";
            this.sub_amtField = "0";
        }
        public string flow_id {
            get {
                return this.flow_idField;
            }
            set {
                this.flow_idField = value;
            }
        }
        
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }
        
        public string server_no {
            get {
                return this.server_noField;
            }
            set {
                this.server_noField = value;
            }
        }
        
        public string item_no {
            get {
                return this.item_noField;
            }
            set {
                this.item_noField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string real_qty {
            get {
                return this.real_qtyField;
            }
            set {
                this.real_qtyField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string valid_price {
            get {
                return this.valid_priceField;
            }
            set {
                this.valid_priceField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string sub_amt {
            get {
                return this.sub_amtField;
            }
            set {
                this.sub_amtField = value;
            }
        }
        
        public string item_barcode {
            get {
                return this.item_barcodeField;
            }
            set {
                this.item_barcodeField = value;
            }
        }
        
        public string produce_date {
            get {
                return this.produce_dateField;
            }
            set {
                this.produce_dateField = value;
            }
        }
        
        public string valid_date {
            get {
                return this.valid_dateField;
            }
            set {
                this.valid_dateField = value;
            }
        }
        
        public string sale_id {
            get {
                return this.sale_idField;
            }
            set {
                this.sale_idField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    public class t_rm_vip_stored_package {
        
        private string sheet_noField;
        
        private string branch_noField;
        
        private string package_type_codeField;
        
        private string package_noField;
        
        private string tot_num1Field;
        
        private string tot_moneyField;
        
        private string real_moneyField;
        
        private string fav_moneyField;
        
        private string ret_moneyField;
        
        private string ret_flagField;
        
        private string sale_manField;
        
        private string approve_flagField;
        
        private string oper_idField;
        
        private string oper_dateField;
        
        private string confirm_manField;
        
        private string approve_dateField;
        
        private string memoField;
        
        private string cust_noField;
        
        private string cust_nameField;
        
        private string tel_noField;
        
        private string card_idField;
        
        private string pay_wayField;
        
        private string original_package_type_codeField;
        
        private string original_package_noField;
        
        private t_rm_vip_stored_item[] itemsField;
        
        private t_rm_vip_stored[] plansField;
        
        public t_rm_vip_stored_package() {
            this.tot_moneyField = "0";
            this.real_moneyField = "0";
            this.fav_moneyField = "0";
            this.ret_moneyField = "0";
        }
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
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
        
        public string package_type_code {
            get {
                return this.package_type_codeField;
            }
            set {
                this.package_type_codeField = value;
            }
        }
        
        public string package_no {
            get {
                return this.package_noField;
            }
            set {
                this.package_noField = value;
            }
        }
        
        public string tot_num1 {
            get {
                return this.tot_num1Field;
            }
            set {
                this.tot_num1Field = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string tot_money {
            get {
                return this.tot_moneyField;
            }
            set {
                this.tot_moneyField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string real_money {
            get {
                return this.real_moneyField;
            }
            set {
                this.real_moneyField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string fav_money {
            get {
                return this.fav_moneyField;
            }
            set {
                this.fav_moneyField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string ret_money {
            get {
                return this.ret_moneyField;
            }
            set {
                this.ret_moneyField = value;
            }
        }
        
        public string ret_flag {
            get {
                return this.ret_flagField;
            }
            set {
                this.ret_flagField = value;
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
        
        public string approve_flag {
            get {
                return this.approve_flagField;
            }
            set {
                this.approve_flagField = value;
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
        
        public string oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }
        
        public string confirm_man {
            get {
                return this.confirm_manField;
            }
            set {
                this.confirm_manField = value;
            }
        }
        
        public string approve_date {
            get {
                return this.approve_dateField;
            }
            set {
                this.approve_dateField = value;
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
        
        public string cust_no {
            get {
                return this.cust_noField;
            }
            set {
                this.cust_noField = value;
            }
        }
        
        public string cust_name {
            get {
                return this.cust_nameField;
            }
            set {
                this.cust_nameField = value;
            }
        }
        
        public string tel_no {
            get {
                return this.tel_noField;
            }
            set {
                this.tel_noField = value;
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
        
        public string pay_way {
            get {
                return this.pay_wayField;
            }
            set {
                this.pay_wayField = value;
            }
        }
        
        public string original_package_type_code {
            get {
                return this.original_package_type_codeField;
            }
            set {
                this.original_package_type_codeField = value;
            }
        }
        
        public string original_package_no {
            get {
                return this.original_package_noField;
            }
            set {
                this.original_package_noField = value;
            }
        }
        public t_rm_vip_stored_item[] items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        public t_rm_vip_stored[] plans {
            get {
                return this.plansField;
            }
            set {
                this.plansField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-service.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class t_rm_gift_certificate {
        
        private string giftcert_noField;
        
        private string gift_clsField;
        
        private string gift_cls_nameField;
        
        private decimal gift_moneyField;
        
        private string statusField;
        
        private string branchlistField;
        
        private string datatypeField;
        
        private string datalistField;
        
        private string cert_codeField;
        
        private string card_idField;
        
        private System.Nullable<System.DateTime> begin_dateField;
        
        private System.Nullable<System.DateTime> end_dateField;
        
        private string send_branchField;
        
        private string oper_idField;
        
        private System.Nullable<System.DateTime> oper_dateField;
        
        private string gift_typeField;
        
        private string memoField;

        public string giftcert_no {
            get {
                return this.giftcert_noField;
            }
            set {
                this.giftcert_noField = value;
            }
        }
        
        public string gift_cls {
            get {
                return this.gift_clsField;
            }
            set {
                this.gift_clsField = value;
            }
        }
        
        public string gift_cls_name {
            get {
                return this.gift_cls_nameField;
            }
            set {
                this.gift_cls_nameField = value;
            }
        }
        
        public decimal gift_money {
            get {
                return this.gift_moneyField;
            }
            set {
                this.gift_moneyField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string branchlist {
            get {
                return this.branchlistField;
            }
            set {
                this.branchlistField = value;
            }
        }
        
        public string datatype {
            get {
                return this.datatypeField;
            }
            set {
                this.datatypeField = value;
            }
        }
        
        public string datalist {
            get {
                return this.datalistField;
            }
            set {
                this.datalistField = value;
            }
        }
        
        public string cert_code {
            get {
                return this.cert_codeField;
            }
            set {
                this.cert_codeField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> begin_date {
            get {
                return this.begin_dateField;
            }
            set {
                this.begin_dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> end_date {
            get {
                return this.end_dateField;
            }
            set {
                this.end_dateField = value;
            }
        }
        
        public string send_branch {
            get {
                return this.send_branchField;
            }
            set {
                this.send_branchField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }
        
        public string gift_type {
            get {
                return this.gift_typeField;
            }
            set {
                this.gift_typeField = value;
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
}
