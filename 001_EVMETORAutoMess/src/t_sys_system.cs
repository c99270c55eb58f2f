/*
 * A serializable entity for one system variable that raises PropertyChanged on every property set.
 * Each setter stores the new value first and then calls SendChangeInfo with the property's name,
 * so a handler that reads the property sees the new value. Besides the id, name, value and
 * description, it holds a changed flag, a version flag, an init flag, a memo, and IsNew and
 * IsDeleted booleans that are both false by default.
 */
using System;
using System.ComponentModel;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 实体类t_sys_system 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class t_sys_system
    {
        public t_sys_system()
        { }
        #region Model
        private string _sys_var_id;
        private string _sys_var_name;
        private string _sys_var_value;
        private string _sys_var_desc;
        /// <summary>
        /// is_changed starts as the literal 否 and sys_ver_flag as "1", while the other strings
        /// start as null. Field initializers bypass the setters, so these defaults raise no
        /// PropertyChanged.
        /// </summary>
        private string _is_changed = "否";
        private string _sys_ver_flag = "1";
        private string _sys_inited;
        private string _memo;
        private bool _isNew;
        private bool _isDeleted;
        public string sys_var_id
        {
            set
            {
                _sys_var_id = value;
                // The event fires on every assignment, even when the new value equals the old one,
                // because no comparison is made.
                this.SendChangeInfo("sys_var_id");
            }
            get { return _sys_var_id; }
        }
        public string sys_var_name
        {
            set
            {
                _sys_var_name = value;
                this.SendChangeInfo("sys_var_name");
            }
            get { return _sys_var_name; }
        }
        public string sys_var_value
        {
            set
            {
                _sys_var_value = value;
                this.SendChangeInfo("sys_var_value");
            }
            get { return _sys_var_value; }
        }

        /// <summary>
        /// 是否改变
        /// </summary>
        public string is_changed
        {
            set
            {
                _is_changed = value;
                this.SendChangeInfo("is_changed");
            }
            get { return _is_changed; }
        }

        public string sys_var_desc
        {
            set
            {
                _sys_var_desc = value;
                this.SendChangeInfo("sys_var_desc");
            }
            get { return _sys_var_desc; }
        }
        /// <summary>
        /// 版本标志
        /// </summary>
        public string sys_ver_flag
        {
            set
            {
                _sys_ver_flag = value;
                this.SendChangeInfo("sys_ver_flag");
            }
            get { return _sys_ver_flag; }
        }
        /// <summary>
        /// 是否有初始化值
        /// </summary>
        public string sys_inited
        {
            set
            {
                _sys_inited = value;
                this.SendChangeInfo("sys_inited");
            }
            get { return _sys_inited; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            set
            {
                _memo = value;
                this.SendChangeInfo("memo");
            }
            get { return _memo; }
        }
        /// <summary>
        /// 是否新记录
        /// </summary>
        public bool IsNew
        {
            set
            {
                _isNew = value;
                this.SendChangeInfo("IsNew");
            }
            get { return _isNew; }
        }
        /// <summary>
        /// 是否删除
        /// </summary>
        public bool IsDeleted
        {
            set
            {
                _isDeleted = value;
                this.SendChangeInfo("IsDeleted");
            }
            get { return _isDeleted; }
        }

        #endregion Model

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached. The null check avoids
        /// a NullReferenceException on an instance with no subscribers.
        /// </summary>
        private void SendChangeInfo(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handlers receive the property's name as a string literal, so renaming a property also
        /// means changing the literal passed in its setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
