/*
 * A serializable holder for one system variable: an id, a name and a value as strings, plus an
 * IsNew flag that defaults to false. Unlike t_sys_system it raises no change notification and has
 * no description, version, init or memo fields, so setters only store the value.
 */
using System;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 实体类t_sys_system 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class mess_t_sys_system
    {
        public mess_t_sys_system()
        { }
        #region Model
        private string _sys_var_id;
        private string _sys_var_name;
        private string _sys_var_value;

        private bool _isNew;
        public string sys_var_id
        {
            set { _sys_var_id = value; }
            get { return _sys_var_id; }
        }
        public string sys_var_name
        {
            set { _sys_var_name = value; }
            get { return _sys_var_name; }
        }
        public string sys_var_value
        {
            set { _sys_var_value = value; }
            get { return _sys_var_value; }
        }

        /// <summary>
        /// 是否新记录
        /// </summary>
        public bool IsNew
        {
            set { _isNew = value; }
            get { return _isNew; }
        }
        #endregion Model

    }
}
