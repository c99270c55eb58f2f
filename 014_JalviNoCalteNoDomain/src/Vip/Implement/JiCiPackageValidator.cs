/*
 * Validates t_rm_vip_packageinfo records and their details for new save, update save, approval,
 * deletion and stopping, reading stored rows through one EvmetorRepository held by the instance.
 * Saves run ValidateMaster and then ValidateServerNo, which requires a branch_no on the master. A
 * new save also rejects a package_no that is already stored. Approval runs only ValidateMaster,
 * deletion needs an existing record that is not approved, and stopping always passes. Each method
 * stops at the first failure and puts that message in err.
 */
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Domain.Vip;
using JalviNo.CalteNo.PublicComponent;
using System.Text;
using System.Collections.Generic;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class JiCiPackageValidator : ISheet2Validator<t_rm_vip_packageinfo, t_rm_vip_packageinfo_detail>, ICFValidator
    {
        /// <summary>
        /// Created along with the validator and reused by every check, so all lookups go through
        /// this one repository instance.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// 新增保存前先进行验证
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        public bool ValidateBeforeNewSave(t_rm_vip_packageinfo master, IList<t_rm_vip_packageinfo_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            // The duplicate check sits between the header and branch checks, so a missing branch
            // is reported only for a package number not yet stored.
            if (_rep.t_rm_vip_packageinfo.Any(u => u.package_no==master.package_no))
            {
                err = "此套餐编码已存在，请重新输入！";
                return false;
            }
            if (!ValidateServerNo(master, details, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新保存之前先验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateBeforeUpdateSave(t_rm_vip_packageinfo master, IList<t_rm_vip_packageinfo_detail> details, IList<t_rm_vip_packageinfo_detail> addedDetails, IList<t_rm_vip_packageinfo_detail> updatedDetails, IList<t_rm_vip_packageinfo_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            // Unlike the new-save path, no duplicate package_no check runs here, so saving an
            // existing package is not refused because of its own number.
            if (!ValidateServerNo(master, details, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 审核执行之前先验证数据
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        public bool ValidateBeforeApprove(t_rm_vip_packageinfo master, IList<t_rm_vip_packageinfo_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除之前先验证数据
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            // The sheet number is matched against package_no, and FirstOrDefault gives null when
            // no row matches.
            var model = _rep.t_rm_vip_packageinfo.Where(x => x.package_no == sheetNo).FirstOrDefault();

            // A missing record and an approved one (approve_flag "1") get the same message. Any
            // other flag value, including null, allows deletion.
            if (model==null || model.approve_flag =="1")
            {
                err = "单据已删除或已审核，删除失败！";
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 停用前先验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateBeforeStop(t_rm_vip_packageinfo master, IList<t_rm_vip_packageinfo_detail> details, ref string err)
        {
            return true;
        }

        /// <summary>
        /// 验证表头的必要属性值是否填写
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        public bool ValidateMaster(t_rm_vip_packageinfo master, ref string msg)
        {
            StringBuilder strB = new StringBuilder();

            // msg is set only on failure; on success the caller's err keeps its earlier value.
            if (strB.Length > 0)
            {
                msg = strB.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证门店是否填写
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        public bool ValidateServerNo(t_rm_vip_packageinfo master, IList<t_rm_vip_packageinfo_detail> details, ref string err)
        {
            // Only a null or empty branch_no fails, so a whitespace-only value passes. The details
            // argument is not read.
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "门店不可为空！";
                return false;
            }

            return true;
        }
    }
}
