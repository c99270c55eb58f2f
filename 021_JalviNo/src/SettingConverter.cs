/*
 * Keeps an in-memory snapshot of system parameters and a separate list of pending edits, then
 * writes back only those edits whose values differ from the snapshot. GetSystemValue reads the
 * snapshot. SetSystemValue and GetOperLog stage a new value and an operator-log entry per
 * parameter id. SaveSystemValues persists the changed values and their logs, then reloads. All id
 * matching is case-insensitive through upper-casing.
 */
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Common;
using System;
using System.Collections.Generic;
using System.Linq;

public class SettingConverter
{
    /// <summary>
    /// Holds the snapshot as loaded, which GetSystemValue reads and SaveSystemValues uses as its
    /// baseline for comparison.
    /// </summary>
    private List<t_sys_system> _orgList;    //系统参数集合
    /// <summary>
    /// Holds values staged by SetSystemValue; only these are considered for saving.
    /// </summary>
    private List<t_sys_system> _tagList;
    /// <summary>
    /// Keyed by the upper-cased parameter id, so it holds at most one pending entry per id.
    /// </summary>
    private Dictionary<string, t_sys_operator_log> _log;    //日志
    private List<string> _sysList;   //系统参数值List, null or .Count = 0 时 获取所有

    public SettingConverter(List<string> sysList = null)
    {
        _sysList = sysList;
        // InitList also clears pending edits and logs, so calling it after a save discards all
        // staged state.
        InitList();
    }

    private void InitList()
    {
        _orgList = new List<t_sys_system>();
        _tagList = new List<t_sys_system>();
        _log = new Dictionary<string, t_sys_operator_log>();

        if (_sysList == null)
            _sysList = new List<string>();

        // A null list from the constructor has already been replaced by an empty list before this
        // query.
        var tmp = CommonBLL.GetSystemValue(_sysList);
        _orgList = Convertor.DataTableToList<t_sys_system>(tmp).ToList();
    }

    /// <summary>
    /// 获取参数设置value值
    /// </summary>
    /// <param name="systemId">参数Key值</param>
    /// <returns></returns>
    public string GetSystemValue(string systemId)
    {
        return GetSystemValue(systemId, string.Empty);
    }
    /// <summary>
    /// 获取参数设置value值
    /// </summary>
    /// <param name="systemId">参数Key值</param>
    /// <param name="defValue">默认值</param>
    /// <returns></returns>
    public string GetSystemValue(string systemId, string defValue)
    {
        // Compares upper-cased ids, so "abc" finds "ABC", and the first match wins. An absent id
        // yields defValue, which is an empty string from the one-argument overload. Only the
        // loaded snapshot is read, not values staged by SetSystemValue.
        var org = _orgList.FirstOrDefault(c => c.sys_var_id.ToUpper() == systemId.ToUpper());
        if (org != null)
        {
            return org.sys_var_value;
        }
        return defValue;
    }

    /// <summary>
    /// 设置参数
    /// </summary>
    /// <param name="systemId"></param>
    /// <param name="varValue"></param>
    /// <returns></returns>
    public bool SetSystemValue(string systemId, string varValue)
    {
        // A second call for the same id overwrites the staged value and keeps the id as first
        // stored; new ids are stored upper-cased. The method always returns true.
        var tg = _tagList.FirstOrDefault(c => c.sys_var_id.ToUpper() == systemId.ToUpper());
        if (tg != null)
        {
            tg.sys_var_value = varValue;
        }
        else
        {
            _tagList.Add(new t_sys_system()
            {
                sys_var_id = systemId.ToUpper(),
                sys_var_value = varValue
            });
        }

        return true;
    }

    public void GetOperLog(string trans_no, string description, string modify_type, string modify_values, string table_name, string systemId = "")
    {
        // Without a parameter id nothing is staged, because log entries are matched to parameters
        // by id.
        if (string.IsNullOrEmpty(systemId))
            return;

        var memo = "后台数据库日志";
        systemId = systemId.ToUpper();

        // A repeated id overwrites every field of the existing entry, so the values from the last
        // call are the ones saved.
        if (_log.Keys.Contains(systemId))
        {
            var tmpModel = _log[systemId];
            tmpModel.oper_date = DateTime.Now;
            tmpModel.oper_id = BasePage.GVar.OperId;
            tmpModel.computer_name = Environment.MachineName.ToUpper();
            tmpModel.trans_no = trans_no;
            tmpModel.description = description;
            tmpModel.branch_no = BasePage.GVar.LoginBranchNo;
            tmpModel.modify_type = modify_type;
            tmpModel.modify_values = modify_values;
            tmpModel.table_name = table_name;
            tmpModel.memo = memo;
            return;
        }

        // Operator, branch and machine name are captured when the entry is staged, not at save
        // time.
        t_sys_operator_log model = new t_sys_operator_log();
        model.oper_date = DateTime.Now;
        model.oper_id = BasePage.GVar.OperId;
        model.computer_name = Environment.MachineName.ToUpper();
        model.trans_no = trans_no;
        model.description = description;
        model.branch_no = BasePage.GVar.LoginBranchNo;
        model.modify_type = modify_type;
        model.modify_values = modify_values;
        model.table_name = table_name;
        model.memo = memo;
        _log.Add(systemId, model);
    }

    /// <summary>
    /// 保存系统设置(修改的值)
    /// </summary>
    /// <returns></returns>
    public ResultResponse<bool> SaveSystemValues()
    {
        ResultResponse<bool> result = new ResultResponse<bool>();
        // When nothing is staged, an error result is returned without touching the database.
        if (_tagList.Count == 0)
        {
            return result.SetError("未修改参数设置，无需保存！");
        }

        try
        {
            List<t_sys_system> diffList = new List<t_sys_system>();
            List<t_sys_operator_log> diffLog = new List<t_sys_operator_log>();
            _tagList.ForEach(p =>
            {
                // Example: with snapshot "ABC"="1", staging "abc"="1" is skipped as unchanged.
                // Staging "abc"="2", or an id absent from the snapshot, is saved together with its
                // log entry if one was staged.
                var org = _orgList.FirstOrDefault(m => m.sys_var_id.ToUpper() == p.sys_var_id.ToUpper());

                if (org == null)
                {
                    diffList.Add(p);
                    if (_log.Keys.Contains(p.sys_var_id.ToUpper()))
                    {
                        diffLog.Add(_log[p.sys_var_id.ToUpper()]);
                    }
                }
                else
                {
                    if (org.sys_var_value != p.sys_var_value)
                    {
                        diffList.Add(p);
                        if (_log.Keys.Contains(p.sys_var_id.ToUpper()))
                        {
                            diffLog.Add(_log[p.sys_var_id.ToUpper()]);
                        }
                    }
                }

            });

            // Every staged value equals its snapshot value, so this is treated as no change.
            if (diffList.Count == 0)
            {
                return result.SetError("未修改参数设置，无需保存！");
            }

            diffList.ForEach(c => CommonBLL.SetSystemValue(c.sys_var_id, c.sys_var_value));
            // Log entries staged for ids that were never set, or whose values were unchanged, are
            // not written.
            diffLog.ForEach(model => PubClass.GetOperLog(model.trans_no, model.description, model.modify_type, model.modify_values, model.table_name, model.memo));
            // Reloads the snapshot so later reads see the saved values, and clears the staged
            // values and logs.
            InitList();
        }
        catch (Exception exe)
        {
            // On failure InitList is skipped, so staged values and logs remain available for
            // another attempt.
            Logger.Error(exe);
            result.SetSysError("操作失败，请稍后再尝试！");
        }

        return result;
    }

}
