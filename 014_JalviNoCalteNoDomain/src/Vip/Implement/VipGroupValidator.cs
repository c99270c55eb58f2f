/*
 * Validates member-group sheets. New and approved sheets go through ValidateMaster, which requires
 * a non-empty group code that is not yet stored and then a unique, non-empty name. Updates check
 * only the name, through ValidateGroupName. Both checks query t_rm_vip_group through a shared
 * repository and return their collected messages in the ref string. Delete and stop requests are
 * always accepted, and IsVipGroupNoExist is a standalone lookup of a group code.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    /***********************************************
     * 功能描述：会员群组验证器
     * 创建时间：2016.5.12
     ***********************************************/

    public class VipGroupValidator : ISheet2Validator<t_rm_vip_group, t_rm_vip_group_detail>, IVipGroupValidator
    {
        EvmetorRepository _rep = new EvmetorRepository();

        public bool ValidateBeforeNewSave(t_rm_vip_group master, System.Collections.Generic.IList<t_rm_vip_group_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;
            return true;
        }

        public bool ValidateBeforeUpdateSave(t_rm_vip_group master, System.Collections.Generic.IList<t_rm_vip_group_detail> details, System.Collections.Generic.IList<t_rm_vip_group_detail> addedDetails, System.Collections.Generic.IList<t_rm_vip_group_detail> updatedDetails, System.Collections.Generic.IList<t_rm_vip_group_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Updates skip the code checks, so a code that is already stored is not rejected here;
            // only the name is rechecked.
            if (!ValidateGroupName(master, ref err))
                return false;
            
            return true;
        }

        public bool ValidateBeforeApprove(t_rm_vip_group master, System.Collections.Generic.IList<t_rm_vip_group_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;           
            return true;
        }

        public bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            return true;
        }

        public bool ValidateBeforeStop(t_rm_vip_group master, IList<t_rm_vip_group_detail> details, ref string err)
        {
            return true;
        }

        public bool IsVipGroupNoExist(string vipgroup_no, ref string err)
        {
            // err is cleared first, so a found code leaves it empty.
            err = "";
            var masterD = _rep.t_rm_vip_group.FirstOrDefault(e => e.vipgroup_no == vipgroup_no);
            if (masterD == null)
            {
                err = string.Format("群组编码{0}不存在！", vipgroup_no);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 群组名称验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ValidateGroupName(t_rm_vip_group master, ref string msg)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(master.vipgroup_name))
            {
                sb.AppendLine("群组名称不能为空！");
            }
            // The lookup runs even when the name is empty. A match counts as a duplicate only if
            // it belongs to another group code, so a group keeping its own name passes.
            t_rm_vip_group vipgroup =
              _rep.t_rm_vip_group.FirstOrDefault(e => e.vipgroup_name == master.vipgroup_name);
            if (vipgroup != null && vipgroup.vipgroup_no != master.vipgroup_no)
            {
                // AppendFormat adds no line break, unlike the other messages.
                sb.AppendFormat("群组名称[{0}]已存在！",master.vipgroup_name);
            }

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 群组主表验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ValidateMaster(t_rm_vip_group master, ref string msg)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(master.vipgroup_no))
            {
                sb.AppendLine("群组编码不能为空！");
            }
            // Any existing row with this code is a conflict; for example, saving code G01 fails
            // when G01 is already stored.
            var vipgroup =
              _rep.t_rm_vip_group.FirstOrDefault(e => e.vipgroup_no == master.vipgroup_no);
            if (vipgroup != null)
            {
                sb.AppendLine(string.Format("群组编码[{0}]已存在！", master.vipgroup_no));
            }
            // Returns before the name check, so code problems and name problems are never reported
            // together.
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }

            // Reached only when the code checks pass; the name messages then go straight into msg.
            if (!ValidateGroupName(master, ref msg))
                return false;
            return true;
        }
    }
}
