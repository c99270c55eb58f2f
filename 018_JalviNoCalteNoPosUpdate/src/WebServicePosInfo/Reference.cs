namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_rm_vip_saveset {
        
        private int flow_idField;
        
        private decimal start_amtField;
        
        private decimal end_amtField;
        
        private System.DateTime begin_dateField;
        
        private System.DateTime end_dateField;
        
        private decimal send_amtField;
        
        private string card_typeField;
        
        private string memoField;
        
        private string branch_noField;
        
        private decimal send_accField;
        
        private int send_cntField;
        
        private string send_Cert_codeField;
        
        private int send_cert_perqtyField;
        
        private int send_cert_cntField;
        
        private string send_Cert_NameField;
        
        private decimal send_Cert_AmtField;

        /// <remarks/>
        public int flow_id {
            get {
                return this.flow_idField;
            }
            set {
                this.flow_idField = value;
            }
        }

        /// <remarks/>
        public decimal start_amt {
            get {
                return this.start_amtField;
            }
            set {
                this.start_amtField = value;
            }
        }

        /// <remarks/>
        public decimal end_amt {
            get {
                return this.end_amtField;
            }
            set {
                this.end_amtField = value;
            }
        }

        /// <remarks/>
        public System.DateTime begin_date {
            get {
                return this.begin_dateField;
            }
            set {
                this.begin_dateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime end_date {
            get {
                return this.end_dateField;
            }
            set {
                this.end_dateField = value;
            }
        }

        /// <remarks/>
        public decimal send_amt {
            get {
                return this.send_amtField;
            }
            set {
                this.send_amtField = value;
            }
        }

        /// <remarks/>
        public string card_type {
            get {
                return this.card_typeField;
            }
            set {
                this.card_typeField = value;
            }
        }

        /// <remarks/>
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }

        /// <remarks/>
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
            }
        }

        /// <remarks/>
        public decimal send_acc {
            get {
                return this.send_accField;
            }
            set {
                this.send_accField = value;
            }
        }

        /// <remarks/>
        public int send_cnt {
            get {
                return this.send_cntField;
            }
            set {
                this.send_cntField = value;
            }
        }

        /// <remarks/>
        public string Send_Cert_code {
            get {
                return this.send_Cert_codeField;
            }
            set {
                this.send_Cert_codeField = value;
            }
        }

        /// <remarks/>
        public int Send_cert_perqty {
            get {
                return this.send_cert_perqtyField;
            }
            set {
                this.send_cert_perqtyField = value;
            }
        }

        /// <remarks/>
        public int Send_cert_cnt {
            get {
                return this.send_cert_cntField;
            }
            set {
                this.send_cert_cntField = value;
            }
        }

        /// <remarks/>
        public string Send_Cert_Name {
            get {
                return this.send_Cert_NameField;
            }
            set {
                this.send_Cert_NameField = value;
            }
        }

        /// <remarks/>
        public decimal Send_Cert_Amt {
            get {
                return this.send_Cert_AmtField;
            }
            set {
                this.send_Cert_AmtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_rm_tend_vip_info {
        
        private string card_idField;
        
        private string card_noField;
        
        private string item_noField;
        
        private System.Nullable<decimal> limit_qtyField;
        
        private System.Nullable<decimal> real_qtyField;
        
        private System.Nullable<decimal> sale_priceField;
        
        private System.Nullable<decimal> limit_amtField;
        
        private string commentsField;
        
        private string com_flagField;
        
        private bool isNewField;
        
        private System.DateTime begin_dateField;
        
        private System.DateTime end_dateField;
        
        private string item_nameField;

        /// <remarks/>
        public string card_id {
            get {
                return this.card_idField;
            }
            set {
                this.card_idField = value;
            }
        }

        /// <remarks/>
        public string card_no {
            get {
                return this.card_noField;
            }
            set {
                this.card_noField = value;
            }
        }

        /// <remarks/>
        public string item_no {
            get {
                return this.item_noField;
            }
            set {
                this.item_noField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> limit_qty {
            get {
                return this.limit_qtyField;
            }
            set {
                this.limit_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> real_qty {
            get {
                return this.real_qtyField;
            }
            set {
                this.real_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sale_price {
            get {
                return this.sale_priceField;
            }
            set {
                this.sale_priceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> limit_amt {
            get {
                return this.limit_amtField;
            }
            set {
                this.limit_amtField = value;
            }
        }

        /// <remarks/>
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }

        /// <remarks/>
        public string com_flag {
            get {
                return this.com_flagField;
            }
            set {
                this.com_flagField = value;
            }
        }

        /// <remarks/>
        public bool IsNew {
            get {
                return this.isNewField;
            }
            set {
                this.isNewField = value;
            }
        }

        /// <remarks/>
        public System.DateTime begin_date {
            get {
                return this.begin_dateField;
            }
            set {
                this.begin_dateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime end_date {
            get {
                return this.end_dateField;
            }
            set {
                this.end_dateField = value;
            }
        }

        /// <remarks/>
        public string item_name {
            get {
                return this.item_nameField;
            }
            set {
                this.item_nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class UpdateFile {
        
        private string nameField;
        
        private string serverNameField;
        
        private string lastVerField;
        
        private int sizeField;

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string ServerName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }

        /// <remarks/>
        public string LastVer {
            get {
                return this.lastVerField;
            }
            set {
                this.lastVerField = value;
            }
        }

        /// <remarks/>
        public int Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_rm_vip_info_spec_mombaby {
        
        private int rowIndexField;
        
        private string rowNameField;
        
        private int babyIdField;
        
        private string cardIdField;
        
        private string babyNameField;
        
        private string babyZJMField;
        
        private string babySexField;
        
        private System.Nullable<System.DateTime> babyBirthdayField;
        
        private System.Nullable<System.DateTime> babyBirthdayLunarField;
        
        private System.Nullable<System.DateTime> preBirthDateField;
        
        private string diaperBrandField;
        
        private string motherNameField;
        
        private string birthFlagField;
        
        private decimal baby_weightField;

        /// <remarks/>
        public int RowIndex {
            get {
                return this.rowIndexField;
            }
            set {
                this.rowIndexField = value;
            }
        }

        /// <remarks/>
        public string RowName {
            get {
                return this.rowNameField;
            }
            set {
                this.rowNameField = value;
            }
        }

        /// <remarks/>
        public int BabyId {
            get {
                return this.babyIdField;
            }
            set {
                this.babyIdField = value;
            }
        }

        /// <remarks/>
        public string CardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }

        /// <remarks/>
        public string BabyName {
            get {
                return this.babyNameField;
            }
            set {
                this.babyNameField = value;
            }
        }

        /// <remarks/>
        public string BabyZJM {
            get {
                return this.babyZJMField;
            }
            set {
                this.babyZJMField = value;
            }
        }

        /// <remarks/>
        public string BabySex {
            get {
                return this.babySexField;
            }
            set {
                this.babySexField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> BabyBirthday {
            get {
                return this.babyBirthdayField;
            }
            set {
                this.babyBirthdayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> BabyBirthdayLunar {
            get {
                return this.babyBirthdayLunarField;
            }
            set {
                this.babyBirthdayLunarField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> PreBirthDate {
            get {
                return this.preBirthDateField;
            }
            set {
                this.preBirthDateField = value;
            }
        }

        /// <remarks/>
        public string DiaperBrand {
            get {
                return this.diaperBrandField;
            }
            set {
                this.diaperBrandField = value;
            }
        }

        /// <remarks/>
        public string MotherName {
            get {
                return this.motherNameField;
            }
            set {
                this.motherNameField = value;
            }
        }

        /// <remarks/>
        public string BirthFlag {
            get {
                return this.birthFlagField;
            }
            set {
                this.birthFlagField = value;
            }
        }

        /// <remarks/>
        public decimal Baby_weight {
            get {
                return this.baby_weightField;
            }
            set {
                this.baby_weightField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_rm_tend_vip_conver_detail {
        
        private decimal flow_idField;
        
        private string sheet_noField;
        
        private string item_noField;
        
        private System.Nullable<decimal> real_qtyField;
        
        private System.Nullable<decimal> sale_priceField;
        
        private System.Nullable<decimal> remain_qtyField;
        
        private System.Nullable<decimal> remain_amtField;
        
        private System.Nullable<decimal> num1Field;
        
        private string commentsField;
        
        private System.Nullable<decimal> old_qtyField;
        
        private System.Nullable<decimal> old_amtField;
        
        private System.Nullable<decimal> other_amtField;
        
        private System.DateTime begin_dateField;
        
        private System.DateTime end_dateField;

        /// <remarks/>
        public decimal flow_id {
            get {
                return this.flow_idField;
            }
            set {
                this.flow_idField = value;
            }
        }

        /// <remarks/>
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }

        /// <remarks/>
        public string item_no {
            get {
                return this.item_noField;
            }
            set {
                this.item_noField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> real_qty {
            get {
                return this.real_qtyField;
            }
            set {
                this.real_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sale_price {
            get {
                return this.sale_priceField;
            }
            set {
                this.sale_priceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> remain_qty {
            get {
                return this.remain_qtyField;
            }
            set {
                this.remain_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> remain_amt {
            get {
                return this.remain_amtField;
            }
            set {
                this.remain_amtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> num1 {
            get {
                return this.num1Field;
            }
            set {
                this.num1Field = value;
            }
        }

        /// <remarks/>
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> old_qty {
            get {
                return this.old_qtyField;
            }
            set {
                this.old_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> old_amt {
            get {
                return this.old_amtField;
            }
            set {
                this.old_amtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> other_amt {
            get {
                return this.other_amtField;
            }
            set {
                this.other_amtField = value;
            }
        }

        /// <remarks/>
        public System.DateTime begin_date {
            get {
                return this.begin_dateField;
            }
            set {
                this.begin_dateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime end_date {
            get {
                return this.end_dateField;
            }
            set {
                this.end_dateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_rm_tend_vip_conver_master {
        
        private string sheet_noField;
        
        private string card_idField;
        
        private string card_noField;
        
        private System.Nullable<System.DateTime> oper_dateField;
        
        private System.Nullable<System.DateTime> work_dateField;
        
        private string oper_idField;
        
        private string confirm_manField;
        
        private string ori_item_noField;
        
        private System.Nullable<decimal> ori_qtyField;
        
        private System.Nullable<decimal> remain_qtyField;
        
        private System.Nullable<decimal> sale_priceField;
        
        private System.Nullable<decimal> sheet_amtField;
        
        private string approve_flagField;
        
        private string com_flagField;
        
        private string commentsField;
        
        private string branch_noField;
        
        private string sale_man_idField;
        
        private System.Nullable<int> print_numField;
        
        private string pay_wayField;

        /// <remarks/>
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }

        /// <remarks/>
        public string card_id {
            get {
                return this.card_idField;
            }
            set {
                this.card_idField = value;
            }
        }

        /// <remarks/>
        public string card_no {
            get {
                return this.card_noField;
            }
            set {
                this.card_noField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> work_date {
            get {
                return this.work_dateField;
            }
            set {
                this.work_dateField = value;
            }
        }

        /// <remarks/>
        public string oper_id {
            get {
                return this.oper_idField;
            }
            set {
                this.oper_idField = value;
            }
        }

        /// <remarks/>
        public string confirm_man {
            get {
                return this.confirm_manField;
            }
            set {
                this.confirm_manField = value;
            }
        }

        /// <remarks/>
        public string ori_item_no {
            get {
                return this.ori_item_noField;
            }
            set {
                this.ori_item_noField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ori_qty {
            get {
                return this.ori_qtyField;
            }
            set {
                this.ori_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> remain_qty {
            get {
                return this.remain_qtyField;
            }
            set {
                this.remain_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sale_price {
            get {
                return this.sale_priceField;
            }
            set {
                this.sale_priceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sheet_amt {
            get {
                return this.sheet_amtField;
            }
            set {
                this.sheet_amtField = value;
            }
        }

        /// <remarks/>
        public string approve_flag {
            get {
                return this.approve_flagField;
            }
            set {
                this.approve_flagField = value;
            }
        }

        /// <remarks/>
        public string com_flag {
            get {
                return this.com_flagField;
            }
            set {
                this.com_flagField = value;
            }
        }

        /// <remarks/>
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }

        /// <remarks/>
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
            }
        }

        /// <remarks/>
        public string sale_man_id {
            get {
                return this.sale_man_idField;
            }
            set {
                this.sale_man_idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> print_num {
            get {
                return this.print_numField;
            }
            set {
                this.print_numField = value;
            }
        }

        /// <remarks/>
        public string pay_way {
            get {
                return this.pay_wayField;
            }
            set {
                this.pay_wayField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_pm_sheet_detail {
        
        private decimal flow_idField;
        
        private string sheet_noField;
        
        private string item_noField;
        
        private System.Nullable<int> row_idField;
        
        private System.Nullable<decimal> order_qtyField;
        
        private System.Nullable<decimal> large_qtyField;
        
        private System.Nullable<decimal> real_qtyField;
        
        private System.Nullable<decimal> send_qtyField;
        
        private System.Nullable<decimal> orgi_priceField;
        
        private System.Nullable<decimal> valid_priceField;
        
        private System.Nullable<decimal> sub_amtField;
        
        private System.Nullable<decimal> taxField;
        
        private System.Nullable<decimal> sale_priceField;
        
        private System.Nullable<decimal> come_numField;
        
        private string memoField;
        
        private System.Nullable<System.DateTime> produce_dateField;

        /// <remarks/>
        public decimal flow_id {
            get {
                return this.flow_idField;
            }
            set {
                this.flow_idField = value;
            }
        }

        /// <remarks/>
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }

        /// <remarks/>
        public string item_no {
            get {
                return this.item_noField;
            }
            set {
                this.item_noField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> row_id {
            get {
                return this.row_idField;
            }
            set {
                this.row_idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> order_qty {
            get {
                return this.order_qtyField;
            }
            set {
                this.order_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> large_qty {
            get {
                return this.large_qtyField;
            }
            set {
                this.large_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> real_qty {
            get {
                return this.real_qtyField;
            }
            set {
                this.real_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> send_qty {
            get {
                return this.send_qtyField;
            }
            set {
                this.send_qtyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> orgi_price {
            get {
                return this.orgi_priceField;
            }
            set {
                this.orgi_priceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> valid_price {
            get {
                return this.valid_priceField;
            }
            set {
                this.valid_priceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sub_amt {
            get {
                return this.sub_amtField;
            }
            set {
                this.sub_amtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sale_price {
            get {
                return this.sale_priceField;
            }
            set {
                this.sale_priceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> come_num {
            get {
                return this.come_numField;
            }
            set {
                this.come_numField = value;
            }
        }

        /// <remarks/>
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> produce_date {
            get {
                return this.produce_dateField;
            }
            set {
                this.produce_dateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3163.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://posinfo.example/")]
    public partial class t_pm_sheet_master {
        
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
        
        private string approve_flagField;
        
        private System.Nullable<System.DateTime> oper_dateField;
        
        private System.Nullable<System.DateTime> work_dateField;
        
        private System.Nullable<System.DateTime> valid_dateField;
        
        private System.Nullable<decimal> order_amtField;
        
        private string order_statusField;
        
        private string order_manField;
        
        private string oper_idField;
        
        private string confirm_manField;
        
        private string acct_flagField;
        
        private System.Nullable<decimal> sheet_amtField;
        
        private string branch_flagField;
        
        private string com_flagField;
        
        private string in_flagField;
        
        private string memoField;
        
        private System.Nullable<int> print_numField;
        
        private string modified_idField;
        
        private System.Nullable<System.DateTime> modified_dateField;
        
        private string trans_flagField;
        
        private System.Nullable<decimal> order_paidField;
        
        private string audit_statusField;
        
        private t_pm_sheet_detail[] detailListField;

        /// <remarks/>
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                this.sheet_noField = value;
            }
        }

        /// <remarks/>
        public string trans_no {
            get {
                return this.trans_noField;
            }
            set {
                this.trans_noField = value;
            }
        }

        /// <remarks/>
        public string db_no {
            get {
                return this.db_noField;
            }
            set {
                this.db_noField = value;
            }
        }

        /// <remarks/>
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                this.branch_noField = value;
            }
        }

        /// <remarks/>
        public string d_branch_no {
            get {
                return this.d_branch_noField;
            }
            set {
                this.d_branch_noField = value;
            }
        }

        /// <remarks/>
        public string voucher_no {
            get {
                return this.voucher_noField;
            }
            set {
                this.voucher_noField = value;
            }
        }

        /// <remarks/>
        public string supcust_no {
            get {
                return this.supcust_noField;
            }
            set {
                this.supcust_noField = value;
            }
        }

        /// <remarks/>
        public string coin_no {
            get {
                return this.coin_noField;
            }
            set {
                this.coin_noField = value;
            }
        }

        /// <remarks/>
        public string pay_way {
            get {
                return this.pay_wayField;
            }
            set {
                this.pay_wayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> pay_date {
            get {
                return this.pay_dateField;
            }
            set {
                this.pay_dateField = value;
            }
        }

        /// <remarks/>
        public string approve_flag {
            get {
                return this.approve_flagField;
            }
            set {
                this.approve_flagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                this.oper_dateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> work_date {
            get {
                return this.work_dateField;
            }
            set {
                this.work_dateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> valid_date {
            get {
                return this.valid_dateField;
            }
            set {
                this.valid_dateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> order_amt {
            get {
                return this.order_amtField;
            }
            set {
                this.order_amtField = value;
            }
        }

        /// <remarks/>
        public string order_status {
            get {
                return this.order_statusField;
            }
            set {
                this.order_statusField = value;
            }
        }

        /// <remarks/>
        public string order_man {
            get {
                return this.order_manField;
            }
            set {
                this.order_manField = value;
            }
        }

        /// <remarks/>
        public string oper_id {
            get {
                return this.oper_idField;
            }
            set {
                this.oper_idField = value;
            }
        }

        /// <remarks/>
        public string confirm_man {
            get {
                return this.confirm_manField;
            }
            set {
                this.confirm_manField = value;
            }
        }

        /// <remarks/>
        public string acct_flag {
            get {
                return this.acct_flagField;
            }
            set {
                this.acct_flagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> sheet_amt {
            get {
                return this.sheet_amtField;
            }
            set {
                this.sheet_amtField = value;
            }
        }

        /// <remarks/>
        public string branch_flag {
            get {
                return this.branch_flagField;
            }
            set {
                this.branch_flagField = value;
            }
        }

        /// <remarks/>
        public string com_flag {
            get {
                return this.com_flagField;
            }
            set {
                this.com_flagField = value;
            }
        }

        /// <remarks/>
        public string in_flag {
            get {
                return this.in_flagField;
            }
            set {
                this.in_flagField = value;
            }
        }

        /// <remarks/>
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> print_num {
            get {
                return this.print_numField;
            }
            set {
                this.print_numField = value;
            }
        }

        /// <remarks/>
        public string modified_id {
            get {
                return this.modified_idField;
            }
            set {
                this.modified_idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> modified_date {
            get {
                return this.modified_dateField;
            }
            set {
                this.modified_dateField = value;
            }
        }

        /// <remarks/>
        public string trans_flag {
            get {
                return this.trans_flagField;
            }
            set {
                this.trans_flagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> order_paid {
            get {
                return this.order_paidField;
            }
            set {
                this.order_paidField = value;
            }
        }

        /// <remarks/>
        public string audit_status {
            get {
                return this.audit_statusField;
            }
            set {
                this.audit_statusField = value;
            }
        }

        /// <remarks/>
        public t_pm_sheet_detail[] detailList {
            get {
                return this.detailListField;
            }
            set {
                this.detailListField = value;
            }
        }
    }
}
