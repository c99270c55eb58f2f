/*
 * Holds the branches an operator may access and uses reflection to turn them into other shapes:
 * typed copies, a comma-joined value string for SQL conditions, or a list of one field's values.
 * Each of the three looks up property names on the runtime type of the first list item and then
 * reads values from every item by name, so the list must be filled before they are called. An
 * empty list gives empty results, not errors. IsAllBranch is a separate flag that none of these
 * methods consult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public class GrantBranch
    {
        /// <summary>
        /// Set independently of GrantBranchList and never read by the methods below, so callers
        /// must check it themselves before treating an empty list as no access.
        /// </summary>
        private bool _isAllBranch = false;
        public bool IsAllBranch
        {
            get { return _isAllBranch; }
            set { _isAllBranch = value; }
        }

        /// <summary>
        /// Starts as an empty list, but the setter accepts null, and a null list makes Count() in
        /// every method below throw ArgumentNullException.
        /// </summary>
        private List<t_bd_branch_info> _grantBranchList = new List<t_bd_branch_info>();
        public List<t_bd_branch_info> GrantBranchList
        {
            get { return _grantBranchList; }
            set { _grantBranchList = value; }
        }

        /// <summary>
        /// 得到有权限的门店集合
        /// </summary>
        /// <typeparam name="T">门店MODEL</typeparam>
        /// <returns></returns>
        public List<T> GrantBranchListT<T>()
        {
            // An empty list returns at once, so T is never inspected and no mapping errors are
            // raised.
            if (_grantBranchList.Count() == 0)
            {
                return new List<T>();
            }

            Type destType = typeof(T);
            // Only the first item's runtime type is checked; later items are still read through
            // their own types in the loop below.
            Type sourceType = _grantBranchList[0].GetType();

            foreach (PropertyInfo info in destType.GetProperties())
            {
                // Every public property of T must exist under the exact, case-sensitive name on
                // the source type, or ArgumentNullException names the missing property before any
                // copying starts.
                if (sourceType.GetProperty(info.Name) == null)
                {
                    throw new ArgumentNullException(info.Name);
                }
            }

            List<T> result = new List<T>();
            foreach (t_bd_branch_info item in _grantBranchList)
            {
                Type itemType = item.GetType();
                // T has no new() constraint, so a type without a public parameterless constructor
                // fails here at run time with MissingMethodException.
                T instance = Activator.CreateInstance<T>();
                foreach (PropertyInfo info in destType.GetProperties())
                {
                    // Copies each value by name; the source value must be assignable to the
                    // destination property type, and a destination property without a setter makes
                    // SetValue throw.
                    info.SetValue(instance, itemType.GetProperty(info.Name).GetValue(item, null), null);
                }
                result.Add(instance);
            }
            return result;
        }

        /// <summary>
        /// 得到门店SQL条件字符串
        /// </summary>
        /// <param name="format">格式化字符串如：“ '{0}'”,默认是 '{0}',</param>
        /// <param name="filedName">字段名</param>
        /// <returns></returns>
        public string GrantBranchConditionStr(string format, string filedName)
        {
            // A missing field name or an empty list gives an empty string, which callers can test
            // before adding a condition.
            if (String.IsNullOrEmpty(filedName) || _grantBranchList.Count() == 0)
            {
                return string.Empty;
            }
            if (String.IsNullOrEmpty(format))
            {
                // A comma is added to the format so each value ends with one: with the default and
                // branch_no values "001 " and "002", the loop builds "'001','002',".
                format = "'{0}',";
            }
            else
            {
                format += ",";
            }
            Type type = _grantBranchList[0].GetType();
            PropertyInfo info = type.GetProperty(filedName);
            if (info == null)
            {
                // The field name is validated once, against the first item's type only.
                throw new ArgumentNullException(filedName);
            }
            StringBuilder resultStr = new StringBuilder();
            foreach (t_bd_branch_info item in _grantBranchList)
            {
                Type itemType = item.GetType();
                // Each value is converted with ToString() and trimmed, so "001 " becomes "001"; a
                // null property value makes ToString throw NullReferenceException.
                resultStr.AppendFormat(format,
                    (itemType.GetProperty(filedName).GetValue(item, null)).ToString().Trim());
            }
            // TrimEnd strips every trailing comma, turning "'001','002'," into "'001','002'", and
            // would also strip any comma that ended the last value itself.
            return resultStr.ToString().TrimEnd(',');
        }

        public List<string> GrantBranchFiledList(string filedName)
        {
            if (String.IsNullOrEmpty(filedName) || _grantBranchList.Count() == 0)
            {
                return new List<string>();
            }

            Type type = _grantBranchList[0].GetType();
            PropertyInfo info = type.GetProperty(filedName);
            if (info == null)
            {
                throw new ArgumentNullException(filedName);
            }

            List<string> result = new List<string>();
            foreach (t_bd_branch_info item in _grantBranchList)
            {
                Type itemType = item.GetType();
                // Values are trimmed the same way as in GrantBranchConditionStr, kept in list
                // order, with duplicates kept.
                result.Add((itemType.GetProperty(filedName).GetValue(item, null)).ToString().Trim());
            }
            return result;
        }

        public List<string> GrantBranchNoList()
        {
            // Shortcut for the branch_no property, returning trimmed branch codes.
            return GrantBranchFiledList("branch_no");
        }
    }
}
