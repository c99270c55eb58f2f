/*
 * Writes backup rows into three SQL Server tables: t_rm_vip_savelist, t_rm_vip_specsav and
 * t_rm_tend_luggage_info. Each public method builds a parameterized insert from its request
 * object, runs it through DBHelper.ExecuteSql, and wraps the outcome in a CommonResponse. Optional
 * request values are turned into SQL NULL before the call. The methods share no state, so they can
 * be called in any order and independently of each other. TendLuggageRequest carries the input for
 * the third insert, and CommonResponse with its generic subclass is the reply shape.
 */
using System;
using System.Data.SqlClient;

namespace PubBackupService.Application
{
    /// <summary>
    /// Holds no fields: every call builds its own SQL text and parameter array, so one instance can
    /// serve any number of requests.
    /// </summary>
    public sealed class BackupAppService
    {
        /// <summary>
        /// Inserts one t_rm_vip_savelist row whose seventeen columns map one-to-one to the
        /// parameters below.
        /// </summary>
        public CommonResponse VipSavCard(VipSavCardRequest request)
        {
            string sql = @"
insert into t_rm_vip_savelist(card_id,card_no,branch_no,flow_no,oper_type,oper_id,ope_date,consum_amt,real_amt,remain_amt,db_flag,pay_num,oper_des,memo,item_no,other,specsav_flag)
values(@card_id,@card_no,@branch_no,@flow_no,@oper_type,@oper_id,@ope_date,@consum_amt,@real_amt,@remain_amt,@db_flag,@pay_num,@oper_des,@memo,@item_no,@other,@specsav_flag)";

            // Only real_amt and pay_num (nullable value types) and memo, item_no, other and
            // specsav_flag (null references) are mapped to DBNull.Value; every other field is
            // passed to SqlParameter exactly as the request holds it.
            var pragams = new SqlParameter[] 
            {
                new SqlParameter("@card_id", request.card_id)
                ,new SqlParameter("@card_no", request.card_no)
                ,new SqlParameter("@branch_no", request.branch_no)
                ,new SqlParameter("@flow_no", request.flow_no) 
                ,new SqlParameter("@oper_type", request.oper_type) 
                ,new SqlParameter("@oper_id", request.oper_id) 
                ,new SqlParameter("@ope_date", request.oper_date) 
                ,new SqlParameter("@consum_amt", request.consum_amt) 
                ,new SqlParameter("@real_amt", request.real_amt.HasValue?(object)request.real_amt.Value:DBNull.Value) 
                ,new SqlParameter("@remain_amt", request.remain_amt) 
                ,new SqlParameter("@db_flag", request.db_flag) 
                ,new SqlParameter("@pay_num", request.pay_num.HasValue?(object)request.pay_num.Value:DBNull.Value) 
                ,new SqlParameter("@oper_des", request.oper_des) 
                ,new SqlParameter("@memo",  request.memo??(object) DBNull.Value) 
                ,new SqlParameter("@item_no", request.item_no??(object) DBNull.Value) 
                ,new SqlParameter("@other", request.other??(object) DBNull.Value)
                ,new SqlParameter("@specsav_flag", request.specsav_flag??(object) DBNull.Value)
            };

            var ret = DBHelper.ExecuteSql(sql, pragams);

            // success is true only when the count returned by DBHelper.ExecuteSql is above zero;
            // message is "OK!" in both outcomes, so callers must check success rather than the
            // text.
            return new CommonResponse { success = ret > 0, message = "OK!" };
        }

        /// <summary>
        /// Inserts one t_rm_vip_specsav row; savelist_flowno is supplied by the caller as it stands
        /// and is not looked up against t_rm_vip_savelist here.
        /// </summary>
        public CommonResponse VipSavCardSpec(VipSavCardSpecRequest request)
        {
            string sql = @"
insert into t_rm_vip_specsav (card_id,acc_num,real_num,check_flag,check_items,savelist_flowno,oper_date,value_type,pay_rate,spec_name,begin_date,end_date) 
values (@card_id,@acc_num,@real_num,@check_flag,@check_items,@savelist_flowno,@oper_date,@value_type,@pay_rate,@spec_name,@begin_date,@end_date)";

            var pragams = new SqlParameter[] 
            {
                new SqlParameter("@card_id", request.card_id),        
                new SqlParameter("@acc_num", request.acc_num),       
                new SqlParameter("@real_num", request.real_num),   
                new SqlParameter("@check_flag", request.check_flag),    
                new SqlParameter("@check_items", request.check_items),  
                new SqlParameter("@savelist_flowno", request.savelist_flowno), 
                new SqlParameter("@oper_date", request.oper_date),   
                new SqlParameter("@value_type", request.value_type),  
                new SqlParameter("@pay_rate", request.pay_rate),   
                new SqlParameter("@spec_name", request.spec_name),     
                new SqlParameter("@begin_date", request.begin_date.HasValue?(object)request.begin_date.Value.ToString("yyyy-MM-dd"):DBNull.Value),       
                new SqlParameter("@end_date", request.end_date.HasValue? (object)(request.end_date.Value.ToString("yyyy-MM-dd") + " 23:59:59") : DBNull.Value),         
            };

            var ret = DBHelper.ExecuteSql(sql, pragams);

            // Same rule as VipSavCard: success follows the count being above zero, and the message
            // is always "OK!".
            return new CommonResponse { success = ret > 0, message = "OK!" };
        }

        /// <summary>
        /// Inserts one t_rm_tend_luggage_info row built from a TendLuggageRequest.
        /// </summary>
        public CommonResponse TendLuggage(TendLuggageRequest request)
        {

            string sql = @"
insert into t_rm_tend_luggage_info(flow_no,card_no,card_id,flow_id,branch_no,item_no,limit_qty,real_qty,oper_date,sell_way,oper_id,cust_name,cust_tel,memo,other1,com_flag,sale_man,item_barcode,sale_price)
values (@flow_no,@card_no,@card_id,@flow_id,@branch_no,@item_no,@limit_qty,@real_qty,@oper_date,@sell_way,@oper_id,@cust_name,@cust_tel,@memo,@other1,@com_flag,@sale_man,@item_barcode,@sale_price)";


            var pragams = new SqlParameter[] 
            {
                new SqlParameter("@flow_no", request.flow_no)
                ,new SqlParameter("@card_no", request.card_no)
                ,new SqlParameter("@card_id", request.card_id) 
                ,new SqlParameter("@flow_id", request.flow_id) 
                ,new SqlParameter("@branch_no", request.branch_no) 
                ,new SqlParameter("@item_no", request.item_no)     
                ,new SqlParameter("@limit_qty", request.limit_qty) 
                ,new SqlParameter("@real_qty", DBNull.Value) 
                ,new SqlParameter("@oper_date", request.oper_date) 
                ,new SqlParameter("@sell_way", request.sell_way.ToString()) 
                ,new SqlParameter("@oper_id", request.oper_id) 
                ,new SqlParameter("@cust_name", request.cust_name??(object) DBNull.Value) 
                ,new SqlParameter("@cust_tel", request.cust_tel ?? (object)DBNull.Value) 
                ,new SqlParameter("@memo", request.memo??(object) DBNull.Value) 
                ,new SqlParameter("@other1", request.other1 ?? (object) DBNull.Value)
                ,new SqlParameter("@com_flag", request.com_flag??(object) DBNull.Value) 
                ,new SqlParameter("@sale_man", request.sale_man) 
                ,new SqlParameter("@item_barcode", request.item_barcode??(object) DBNull.Value) 
                ,new SqlParameter("@sale_price", request.sale_price) 
            };
           int ret= DBHelper.ExecuteSql(sql, pragams);

           // success is true only when the returned count is above zero, while the message is
           // "OK!" either way.
           return new CommonResponse { success = ret > 0, message = "OK!" };
        }
    }


    /// <summary>
    /// Plain data holder for TendLuggage; each property reads and writes its own backing field with
    /// no checks, and the value types default to 0, '\0' and DateTime.MinValue when not set.
    /// </summary>
    public sealed class TendLuggageRequest
    {
        private String _flow_no;
        public String flow_no
        {
            get { return this._flow_no; }
            set { this._flow_no = value; }
        }
        private String _card_no;
        public String card_no
        {
            get { return this._card_no; }
            set { this._card_no = value; }
        }
        private String _card_id;
        public String card_id
        {
            get { return this._card_id; }
            set { this._card_id = value; }
        }
        /// <summary>
        /// Being a non-nullable int, flow_id is inserted as 0 when the caller never sets it.
        /// </summary>
        private int _flow_id;
        public int flow_id
        {
            get { return this._flow_id; }
            set { this._flow_id = value; }
        }
        private String _branch_no;
        public String branch_no
        {
            get { return this._branch_no; }
            set { this._branch_no = value; }
        }


            
        private String _item_no;
        public String item_no
        {
            get { return this._item_no; }
            set { this._item_no = value; }
        }
        private decimal _limit_qty;
        /// <summary>
        /// limit_qty is inserted as given; the row's real_qty is never taken from this request.
        /// </summary>
        public decimal limit_qty
        {
            get { return this._limit_qty; }
            set { this._limit_qty = value; }
        }

        private DateTime _oper_date;
        public DateTime oper_date
        {
            get { return this._oper_date; }
            set { this._oper_date = value; }
        }
        private char _sell_way;
        public char sell_way
        {
            get { return this._sell_way; }
            set { this._sell_way = value; }
        }
        private String _oper_id;
        public String oper_id
        {
            get { return this._oper_id; }
            set { this._oper_id = value; }
        }
        private String _cust_name;
        public String cust_name
        {
            get { return this._cust_name; }
            set { this._cust_name = value; }
        }
        private String _cust_tel;
        public String cust_tel
        {
            get { return this._cust_tel; }
            set { this._cust_tel = value; }
        }

        private String _memo;
        public String memo
        {
            get { return this._memo; }
            set { this._memo = value; }
        }
        private String _other1;
        public String other1
        {
            get { return this._other1; }
            set { this._other1 = value; }
        }
        private String _com_flag;
        public String com_flag
        {
            get { return this._com_flag; }
            set { this._com_flag = value; }
        }
        /// <summary>
        /// stock_flag is carried by the request but has no column in the insert built by
        /// TendLuggage.
        /// </summary>
        private String _stock_flag;
        public String stock_flag
        {
            get { return this._stock_flag; }
            set { this._stock_flag = value; }
        }
        private String _sale_man;
        public String sale_man
        {
            get { return this._sale_man; }
            set { this._sale_man = value; }
        }

        private String _item_barcode;
        public String item_barcode
        {
            get { return this._item_barcode; }
            set { this._item_barcode = value; }
        }
        private decimal _sale_price;
        public decimal sale_price
        {
            get { return this._sale_price; }
            set { this._sale_price = value; }
        }
    }

    /// <summary>
    /// Reply returned by every method in both classes: a success flag plus a message text.
    /// </summary>
    public class CommonResponse
    {
        private bool _success;
        public bool success
        {
            get { return this._success; }
            set { this._success = value; }
        }
        private string _message;
        public string message
        {
            get { return this._message; }
            set { this._message = value; }
        }
    }

    /// <summary>
    /// Adds a typed data payload on top of success and message.
    /// </summary>
    public class CommonResponse<T> : CommonResponse
    {
        private T _data;

        public T data
        {
            get { return this._data; }
            set { this._data = value; }
        }
    }

}
