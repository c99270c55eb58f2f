/*
 * Grants counted-service packages to a member card after a stored-value recharge. Execute reads
 * the member summary and the recharge flow's pay way, then opens one transaction on the service's
 * repository. For each package it runs one SQL batch: it copies the package definition into
 * t_rm_vip_stored under a new sheet number, then copies the package's items into
 * t_rm_vip_stored_item under that sheet. A zero row count for any package rolls back the whole
 * grant; otherwise all packages commit together. Exceptions are logged and returned as a failed
 * result.
 */
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Service.Command;
using JalviNo.CalteNo.Domain.Service.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Common;
using System.Data.Entity;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Service.Implement
{
	public class TimesService : ITimesService
	{
		/// <summary>
		/// One repository instance per service object; the member lookups, the transaction and the
		/// raw SQL all run on it.
		/// </summary>
		private EvmetorRepository db;


		public TimesService()
		{
			this.db = new EvmetorRepository();
		}

		public ExecuteResult Execute(VipCardRechargeSendTimesServiceCommand t)
		{
			try
			{
				Logger.Debug("赠送计次开始");

				// Empty entries are removed first, so input like "|" or "||" yields no package
				// numbers and is rejected the same as null or blank.
				if (string.IsNullOrWhiteSpace(t.SendTimesNos) || t.SendTimesNos.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length <= 0)
				{
					return ExecuteResult.Excute(false, "无赠送的计次项目");
				}

				//会员信息
				var vipCardInfoSummary = this.db.t_rm_vip_info.Where(p => p.card_id == t.CardId).Select(p => new
				{
					sale_id = p.sale_id,
					vip_name = p.vip_name,
					vip_mobile = p.mobile,
					card_type = p.card_type,
					card_no = p.card_no,
					acc_num = p.acc_num,
                    card_id = p.card_id,
                    dec_num = p.dec_num
				}).FirstOrDefault();

				if (vipCardInfoSummary == null)
				{
					return ExecuteResult.Excute(false, "待赠送的会员不存在");
				}


				//支付方式
				var paywayCode = this.db.t_rm_payflow.Where(p => p.flow_no == t.SendFlowNo).Select(p => new
				{
					pay_way = p.pay_way
				}).FirstOrDefault().pay_way;

				StringBuilder sql = new StringBuilder();
				List<SqlParameter> sqlParameter = new List<SqlParameter>();

				// For example, "A|B" gives two packages, and each is inserted under its own sheet
				// number.
				string[] sendTimesNos = t.SendTimesNos.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

				using (var dbtrans = this.db.Database.BeginTransaction())
				{
					// The header insert computes valid_date in SQL. It is NULL when begin_flag is
					// '1'. Otherwise it is one, three, twelve or six months from now for
					// stored_flag '1' to '4', or else valid_days days. No header is inserted
					// unless limit_sendbranch is '0', or is '1' and this branch has a flag '0'
					// row.
					foreach (var serverNo in sendTimesNos)
					{
						// Both builders must be cleared here, or the previous package's statements
						// would run again and its parameter names would be added twice.
						sql.Clear();
						sqlParameter.Clear();

						//插入卡主实体
						sql.Append(@"
INSERT INTO t_rm_vip_stored 
(	sheet_no 
	,branch_no 
	,server_type_code 
	,server_no 
	,tot_num 
	,tot_money 
	,real_money 
	,fav_money 
	,ret_num 
	,ret_amt 
	,sale_man 
	,approve_flag 
	,oper_id 
	,oper_date ,
	confirm_man 
	,approve_date 
	,memo 
	,cust_no 
	,cust_name 
	,valid_date 
	,tel_no 
	,card_id 
	,pay_way
	,send_num
	,send_flowno
) 
SELECT @sheet_no 
		,@branch_no 
		,i.server_id
		,i.server_no
		,i.consum_count
		,i.consum_amt
		,0
		,0
		,i.consum_count
		,i.consum_amt
		,@sale_man
		,'1' as approve_flag
		,@oper_id
		,getdate() as oper_date
		,@oper_id
		,getdate()
		,'储值卡充值赠送'
		,@card_id
		,@vip_name
		,CASE I.begin_flag WHEN '1' THEN NULL ELSE 
            (CASE I.STORED_FLAG WHEN '1' THEN DATEADD(MONTH, 1, GETDATE()) WHEN '2' THEN DATEADD(MONTH, 3, GETDATE()) WHEN '3' THEN DATEADD(MONTH, 12, GETDATE()) WHEN '4' THEN DATEADD(MONTH, 6, GETDATE()) ELSE DATEADD(DAY, I.VALID_DAYS, GETDATE()) END)
        END AS VALIDDATE
		,@vip_tel
		,@card_id
		,@pay_way
		,0
		,@flow_no
FROM t_rm_vip_storedinfo i  
WHERE i.server_no =@server_no
	AND (i.limit_sendbranch='0' OR i.limit_sendbranch='1' AND EXISTS (SELECT 1 FROM t_rm_vip_storedinfo_branch WHERE server_no=i.server_no and branch_no=@branch_no and flag='0'))
");
						//插入卡明细实体

						sql.Append(@"
insert into t_rm_vip_stored_item(sheet_no,server_no,item_no,real_qty,valid_price,sub_amt,item_barcode,produce_date,valid_date,sale_id)
select  @sheet_no,server_no,item_no,real_qty,valid_price,sub_amt,item_barcode,
produce_date=(select top 1 produce_date from t_im_barcode_stock s where s.item_no=si.item_no and s.branch_no=@branch_no and s.item_barcode=si.item_barcode),
valid_date=(select top 1 valid_date from t_im_barcode_stock s where s.item_no=si.item_no and s.branch_no=@branch_no and s.item_barcode=si.item_barcode),
'' from t_rm_vip_stored_iteminfo si
where server_no =@server_no  and isnull(si.stock_type,0)=0 
	and exists (select 1 from t_rm_vip_stored h where h.sheet_no=@sheet_no)
");

						//单据编号
						ISheetNoService sbllNoService = new SheetNoService();
						// The new sheet number links the header to its item rows; the item insert
						// adds rows only if a header with this sheet exists.
						var sbillNo = sbllNoService.GetSheetNo("XC", t.BranchNo);

						/*insert values*/
						sqlParameter.Add(new SqlParameter("@sheet_no", sbillNo));
						sqlParameter.Add(new SqlParameter("@branch_no", t.BranchNo));
						sqlParameter.Add(new SqlParameter("@oper_id", t.OperId));
						sqlParameter.Add(new SqlParameter("@card_id", t.CardId));

						// DBNull.Value is sent for missing member fields so that SQL stores NULL
						// instead of the parameter being left without a value.
						sqlParameter.Add(new SqlParameter("@vip_name", (object)vipCardInfoSummary.vip_name ?? DBNull.Value));
						sqlParameter.Add(new SqlParameter("@vip_tel", (object)vipCardInfoSummary.vip_mobile ?? DBNull.Value));
						sqlParameter.Add(new SqlParameter("@pay_way", (object)paywayCode ?? DBNull.Value));

						sqlParameter.Add(new SqlParameter("@flow_no", t.SendFlowNo));
						sqlParameter.Add(new SqlParameter("@server_no", serverNo));

						// A blank salesperson on the member falls back to a fixed code.
						sqlParameter.Add(new SqlParameter("@sale_man", string.IsNullOrWhiteSpace(vipCardInfoSummary.sale_id) ? "9999" : vipCardInfoSummary.sale_id));

						//执行
						var result = this.db.Database.ExecuteSqlCommand(sql.ToString(), sqlParameter.ToArray());
						// The count covers both inserts, and detail rows are written only under a
						// header row, so a package with no header row gives zero. This also happens
						// when the branch may not grant the package; then the whole grant is rolled back.
						if (result <= 0)
						{
							dbtrans.Rollback();
							return ExecuteResult.Excute(false);
						}
					}
					
					// This line is reached only after every package produced rows, so the grant is
					// all or nothing.
					dbtrans.Commit();

					return ExecuteResult.Excute(true);
				}

			}
			catch (Exception ex)
			{
				// On any exception, from sheet numbering or from SQL, Commit is never reached, and
				// the caller gets a generic failure message.
				Logger.Error(string.Format("赠送计次失败:{0}",ex.ToString()));
				return ExecuteResult.Excute(false, "赠送出现异常");
			}
		}
	}
}
