/*
 * Looks up operator records through a repository created with the service, and binds an operator
 * to a WeChat ID. BindOperWxid uses GetOperator to find the target, then checks that no other
 * operator already holds the ID. It then updates only the oper_wxid column and saves. Failures
 * come back as false with a message in err rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVMETOR.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public class OperService:IOperService
    {
        EvmetorRepository _rep = new EvmetorRepository();

        public t_sys_operator GetOperator(string operId)
        {
            // The id is trimmed before both the empty check and the query, so a whitespace-only id
            // returns null without touching the repository.
            if (string.IsNullOrEmpty(operId.Trim()))
            {
                return null;
            }

            t_sys_operator mOper = this._rep.t_sys_operator.Where<t_sys_operator>(x => x.oper_id == operId.Trim()).FirstOrDefault();
            return mOper;
        }

        public bool CheckIsBlockUp(JalviNo.CalteNo.Entity.t_sys_operator oper)
        {
            // The status is trimmed first, so padded values still match the literal.
            if (oper.oper_status.Trim() == "停用")
                return true;
            else
                return false;
        }

        public bool BindOperWxid(string operId, string wxId, ref string err)
        {
            bool r;

            try
            {
                // err is cleared first so that it holds "" on success and also when the catch
                // block turns an exception into false.
                err = "";

                if (string.IsNullOrEmpty(wxId))
                {
                    err = "微信ID不能为空";
                    r = false;
                    return r;
                }

                var mOper = GetOperator(operId);

                if (mOper == null)
                {
                    err = "操作员不存在";
                    r = false;
                    return r;
                }

                // 检查是否已绑定

                var mOpera = this._rep.t_sys_operator.Where<t_sys_operator>(e => e.oper_id != operId && e.oper_wxid== wxId).FirstOrDefault();

                // The query excludes operId itself, so binding an operator to the WeChat ID it
                // already holds passes this check.
                if (mOpera != null)
                {
                    err = string.Format("该微信ID已绑定操作员[{0}]", mOpera.oper_id);
                    r = false;
                    return r;
                }

                mOper.oper_wxid = wxId;

                var lx = new List<System.Linq.Expressions.Expression<Func<t_sys_operator, object>>>();
                lx.Add(e => e.oper_wxid);

                // Only the oper_wxid expression is passed, limiting the update to that column.
                this._rep.UpdateProperties(mOper, lx);

                r = this._rep.SaveChanges() > 0;
            }

            catch (Exception)
            {
                r = false;
            }

            return r;
        }
    }
}
