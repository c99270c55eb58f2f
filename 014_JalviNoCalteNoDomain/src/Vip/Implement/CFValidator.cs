/***********************************************
 * 功能描述：会员储值转储验证
 * 创建时间：2016.06.01
 ***********************************************/

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
  public partial class CFValidator : BaseSheetValidator<t_rm_tend_vip_conver_master, t_rm_tend_vip_conver_detail>, ICFValidator
    {
        /// <summary>
        /// The balance check queries this repository directly; one instance is created per
        /// validator.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        private ISysSettingService _sysSetSrv;
        protected ISysSettingService SysSettingSrv
        {
            get
            {
                if (_sysSetSrv == null)
                {
                    _sysSetSrv = new SysSettingService();
                }
                return _sysSetSrv;
            }
        }

        /// <summary>
        /// New sheets are checked only by ValidateMaster; the details list, focus and base-class
        /// rules are not consulted here.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_rm_tend_vip_conver_master master, IList<t_rm_tend_vip_conver_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;
            return true;
        }

        /// <summary>
        /// Master checks run first, and the base-class update rules run only when they pass, so in
        /// that case err holds only the master messages.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_rm_tend_vip_conver_master master, IList<t_rm_tend_vip_conver_detail> details, IList<t_rm_tend_vip_conver_detail> addedDetails, IList<t_rm_tend_vip_conver_detail> updatedDetails, IList<t_rm_tend_vip_conver_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;

            bool isValid = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return isValid;
        }

        /// <summary>
        /// Same order as update: master rules first, then the base approval rules only if the
        /// master is valid.
        /// </summary>
        public override bool ValidateBeforeApprove(t_rm_tend_vip_conver_master master, IList<t_rm_tend_vip_conver_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;
            bool isValid = base.ValidateBeforeApprove(master, details, ref err, focus);
            return isValid;
        }
        /// <summary>
        /// Runs every check instead of stopping at the first failure, and puts each failing message
        /// on its own line; msg is left unchanged when all checks pass.
        /// </summary>
        public override bool ValidateMaster(t_rm_tend_vip_conver_master master, ref string msg)
        {
            var sb = new StringBuilder();
            // The checks share one err buffer, and its text is appended only right after a check
            // returns false.
            var err = "";
            if (!checkVipCard(master.card_id, master.oper_id, master.branch_no, ref err))//校验会员卡
            {
                sb.AppendLine(err);
            }
            if (!checkSaleman(master.sale_man_id,ref err))//校验营业员
            {
                sb.AppendLine(err);
            }
            // Balance is checked only for stored-value payment; the way is trimmed and
            // upper-cased, so " sav " matches, while other pay ways skip the check.
            if (master.pay_way.Trim().ToUpper().Equals("SAV"))//校验储值余额
            {
                if (!checkVipBalance(master.card_id, master.card_no, master.sheet_amt,  ref err))
                {
                    sb.AppendLine(err);
                }
            }

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// 校验营业员
        /// </summary>
        /// <param name="sale_id">营业员</param>
        /// <param name="err">错误</param>
        /// <returns></returns>
        private bool checkSaleman(string sale_id, ref string err)
        {
            // A null sale_id, or a value of only spaces, counts as empty.
            if (sale_id == null || string.IsNullOrEmpty(sale_id.Trim()))
            {
                err = "营业员为空!";
                return false;
            }
            var saleman = new SaleManService().QuerySaleManById(sale_id);
            if (saleman == null)
            {
                err = string.Format("营业员[{0}]不存在!", sale_id.Trim());
                return false;
            }
            // Status "1" marks a disabled salesperson, who is rejected even though the record
            // exists.
            if (saleman.sale_status == "1")
            {
                err = string.Format("营业员【{0}】已禁用，禁止发生任何业务！", saleman.sale_id);
                return false;
            }
            return true;
        }
       /// <summary>
       /// 判断会员卡储值余额是否充足
       /// </summary>
       /// <param name="card_id"></param>
       /// <param name="card_no"></param>
       /// <param name="sheet_amt"></param>
       /// <param name="err"></param>
       /// <returns></returns>
        private bool checkVipBalance(string card_id,string card_no, decimal? sheet_amt, ref string err)
        {
           // Joins each card to its card type on card_type = type_id and matches both card_id and
           // card_no, keeping only the type's saving flag and the card's stored balance.
           var masterD = _rep.t_rm_vip_info.Join(_rep.t_rm_vip_type, v => v.card_type, t => t.type_id, (v, t) => new { v, t }).Where(e => e.v.card_id == card_id&&e.v.card_no==card_no).Select(e=> new { saving_flag=e.t.saving_flag,residual_amt=e.v.residual_amt}).ToList();
            // Exactly one row is required; no match and several matches are both reported as a
            // missing card.
            if (masterD == null || masterD.Count!=1)
            {
                err = string.Format("会员卡[{0}]不存在!", card_no);
                return false;
            }
            // The card type must have saving_flag equal to "1" after trimming; a null or empty
            // flag fails.
            if (string.IsNullOrEmpty(masterD[0].saving_flag) || !masterD[0].saving_flag.Trim().Equals("1"))
            {
                err = string.Format("此会员卡[{0}]不储值，请检查会员的会员等级是否启用储值功能!", card_no);
                return false;
            }
            // residual_amt is passed through AmtDeEncrypt.Decrypt to get the decimal balance used
            // below.
            decimal dResidual_amt = AmtDeEncrypt.Decrypt(masterD[0].residual_amt);//储值余额
            // Equal amounts pass: a balance of 80 covers a sheet_amt of 80, and a balance of 79.5
            // does not. A null sheet_amt makes the lifted comparison false, so it passes.
            if (dResidual_amt < sheet_amt)
            {
                err = string.Format("会员卡[{0}]余额[{1}]小于充值金额[{2}],余额不足!", card_no, dResidual_amt.ToString(), sheet_amt);
                return false;
            }         
            return true;
        }

    }
}
