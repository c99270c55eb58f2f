/*
 * Validates package plan sheets for new save, update, approval, deletion and stop, implementing
 * the sheet interface directly instead of inheriting shared rules. New save and update first run
 * the master field check and then require a branch number. New save also rejects a plan code that
 * already exists. Deletion looks the sheet up by its plan code and refuses a missing row or one
 * flagged "1" or "2". Every failure sets the ref err string and returns false.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class JiCiPackagePlanValidator : ISheet2Validator<t_rm_vip_packageplan_master, t_rm_vip_packageplan_detail>,
        IJiCiPackagePlanValidator
    {
        #region Data Members
        /// <summary>
        /// Queried by the duplicate-code check on new save and by the lookup before deletion.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        #endregion

        #region ISheet2Validator<t_rm_vip_packageplan_master,t_rm_vip_packageplan_detail> 成员
        /// <summary>
        /// 首次新增
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public bool ValidateBeforeNewSave(t_rm_vip_packageplan_master master, IList<t_rm_vip_packageplan_detail> details, ref string err, FocusHelper focus)
        {
            //1.1验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            //1.2验证套餐是否重复
            if (_rep.t_rm_vip_packageplan_master.Any(u => u.package_planno == master.package_planno))
            {
                // This check runs only on new save and sits between the master and branch checks,
                // so updating an existing plan never collides with its own code.
                err = "此套餐编码已存在，请重新输入！";
                return false;
            }
            //1.3检查单据主门店不可为空且存在
            if (!ValidateServerNo(master, details, ref err))
                return false;

            return true;
        }

        /// <summary>
        /// 修改新增
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public bool ValidateBeforeUpdateSave(t_rm_vip_packageplan_master master, IList<t_rm_vip_packageplan_detail> details, IList<t_rm_vip_packageplan_detail> addedDetails, IList<t_rm_vip_packageplan_detail> updatedDetails, IList<t_rm_vip_packageplan_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            //1.1验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            //1.2检查单据主门店不可为空且存在
            if (!ValidateServerNo(master, details, ref err))
                return false;

            // Update repeats the master and branch checks but skips the duplicate-code query that
            // new save performs.
            return true;
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public bool ValidateBeforeApprove(t_rm_vip_packageplan_master master, IList<t_rm_vip_packageplan_detail> details, ref string err, FocusHelper focus)
        {
            //1.验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            // Approval checks only the master fields; the branch number is not checked again here.
            return true;
        }

        /// <summary>
        /// 删除前校验
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            // The sheet number is matched against package_planno, the same key the duplicate check
            // uses.
            t_rm_vip_packageplan_master header = _rep.t_rm_vip_packageplan_master.Where(x => x.package_planno == sheetNo).FirstOrDefault();
            // A missing row and flags "1" and "2" all block deletion; any other flag, such as null
            // or "0", allows it.
            if (header == null || header.approve_flag == "1" || header.approve_flag == "2")
            {
                err = "单据已删除、已审核或已终止，删除失败！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every stop request is accepted; none of the parameters are inspected.
        /// </summary>
        public bool ValidateBeforeStop(t_rm_vip_packageplan_master master, IList<t_rm_vip_packageplan_detail> details, ref string err)
        {
            return true;
        }

        /// <summary>
        /// 1.单据主档字段检查
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ValidateMaster(t_rm_vip_packageplan_master master, ref string msg)
        {
            // Messages appended to the builder would be returned together; with nothing appended
            // the method returns true and leaves msg untouched.
            StringBuilder errBuilder = new StringBuilder();
           
            if (errBuilder.Length > 0)
            {
                msg = errBuilder.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 1.3检查单据主门店不可为空且存在
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateServerNo(t_rm_vip_packageplan_master master, IList<t_rm_vip_packageplan_detail> details, ref string err)
        {
            // IsNullOrEmpty lets a whitespace-only branch number through, and the detail lines are
            // not consulted.
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "门店不可为空！";
                return false;
            }
            return true;
        }

       

        #endregion
    }
}
