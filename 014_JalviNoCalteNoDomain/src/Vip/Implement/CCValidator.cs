/*
 * Validates sheets made of a t_rm_tend_vip_conver_master and its t_rm_tend_vip_conver_detail lines
 * before they are newly saved, updated or approved. Every entry point runs the master check first.
 * Update and approve hand over to the base sheet validator only if that check passes. The master
 * check combines the checkVipCard result and a sales-person lookup into one newline-separated
 * message instead of stopping at the first failure. Balance checks read the vip and vip type
 * tables through the repository and decrypt the stored amount before comparing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Entity;

using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public partial class CCValidator : BaseSheetValidator<t_rm_tend_vip_conver_master, t_rm_tend_vip_conver_detail>, ICFValidator
    {
        #region Data Members
        /// <summary>
        /// Repository created with each validator instance and queried by checkVipBalance for its
        /// vip info and vip type join.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        #endregion

       #region Configer
        private ISysSettingService _sysSetSrv;
        /// <summary>
        /// Creates the SysSettingService on first read and returns the same instance on later
        /// reads.
        /// </summary>
        protected ISysSettingService SysSettingSrv
        {
            get
            {
                if (_sysSetSrv == null)
                    _sysSetSrv = new SysSettingService();
                return _sysSetSrv;
            }

        }
        #endregion
        #region ISheetValidator<t_rm_tend_vip_conver_master,t_rm_tend_vip_conver_detail> 成员
        /// <summary>
        /// 首次新增
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_rm_tend_vip_conver_master master, IList<t_rm_tend_vip_conver_detail> details, ref string err, FocusHelper focus)
        {
            //1.验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;            
            // A new sheet is checked only at master level, and the base validator is not called on
            // this path, unlike update and approve.
            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_rm_tend_vip_conver_master master, IList<t_rm_tend_vip_conver_detail> details, IList<t_rm_tend_vip_conver_detail> addedDetails, IList<t_rm_tend_vip_conver_detail> updatedDetails, IList<t_rm_tend_vip_conver_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            //1.主表检验
            if (!ValidateMaster(master, ref err))
                return false;
            // Reached only after the master check passed, so a master error is returned without
            // running the base rules.
            bool iret = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return iret;
        }

        public override bool ValidateBeforeApprove(t_rm_tend_vip_conver_master master, IList<t_rm_tend_vip_conver_detail> details, ref string err, FocusHelper focus)
        {
            //1.验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            bool iret = base.ValidateBeforeApprove(master, details, ref err, focus);
            return iret;
        }
        /// <summary>
        /// 1.主表检查
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_rm_tend_vip_conver_master master, ref string msg)
        {
            // Both checks below always run and each failure adds one line, so a sheet with a bad
            // card and a disabled sales person reports both.
            StringBuilder errBuilder = new StringBuilder();
            //1.会员卡检查
            string sVipCardMsg = "";
            // sVipCardMsg is reused for the sales-person check but appended only right after a
            // failed check, so a card message is never added twice.
            if (!checkVipCard(master.card_id, master.oper_id, master.branch_no, ref sVipCardMsg))
                errBuilder.AppendLine(sVipCardMsg);
            //2.营业员检查
            if (!checkSaleman(master.sale_man_id, ref sVipCardMsg))
                errBuilder.AppendLine(sVipCardMsg);
            // When both checks pass, msg is left exactly as the caller passed it.
            if (errBuilder.Length > 0)
            {
                msg = errBuilder.ToString();
                return false;
            }
            return true;
        }
        #endregion

        #region private methods
        private bool checkSaleman(string sale_id, ref string err)
        {
            // A whitespace-only id such as "  " trims to empty and is rejected the same way as
            // null.
            if (string.IsNullOrEmpty(sale_id) || string.IsNullOrEmpty(sale_id.Trim()))
            {
                err = "营业员为空!";
                return false;
            }
            // The lookup receives the id as given, untrimmed; only the error message below uses
            // the trimmed form.
            var saleman = new SaleManService().QuerySaleManById(sale_id);
            if (saleman == null)
            {
                err = string.Format("营业员[{0}]不存在!", sale_id.Trim());
                return false;
            }
            // Status "1" marks a disabled sales person; any other value, including null, passes.
            if (saleman.sale_status == "1")
            {
                err = string.Format("营业员【{0}】已禁用，禁止发生任何业务！", saleman.sale_id);
                return false;
            }
            return true;
        }
        
        private bool checkVipBalance(string card_id, string card_no, decimal? sheet_amt,ref string err)
        {
            // Joins each vip row to its type through card_type = type_id and keeps only the type's
            // saving flag and the stored balance, for rows whose card id and card number both
            // match.
            var vips = (from v in _rep.t_rm_vip_info
                        join t in _rep.t_rm_vip_type on v.card_type equals t.type_id
                        where v.card_id == card_id
                        && v.card_no == card_no
                        select new 
                        {
                            saving_flag = t.saving_flag,
                            residual_amt = v.residual_amt
                        }).ToList();
            // Exactly one row is required; no match and several matches both report the card as
            // missing.
            if (vips == null||vips.Count != 1)
            {
                err = string.Format("会员卡[{0}]不存在!", card_no);
                return false;
            }
            // The flag is trimmed, so " 1 " enables stored value, while null, empty or any other
            // value rejects the card.
            if (string.IsNullOrEmpty(vips[0].saving_flag) || !vips[0].saving_flag.Trim().Equals("1"))
            {
                err = string.Format("此会员卡[{0}]不储值，请检查会员的会员等级是否启用储值功能!", card_no);
                return false;
            }
            // The balance is kept encrypted and must be decrypted before it can be compared.
            decimal amt = AmtDeEncrypt.Decrypt(vips[0].residual_amt);
            // Lifted decimal comparison: a null sheet_amt makes this false, so the card passes;
            // with a balance of 50 and an amount of 80 it fails and the message shows both values.
            if (amt < sheet_amt)
            {
                err = string.Format("会员卡[{0}]余额[{1}]小于充值金额[{2}],余额不足!",card_no,amt.ToString(),sheet_amt);
                return false;
            }
            return true;
        }
        #endregion
    }
}
