/*
 * Generic response envelope that carries a return code, a message, a single content item, a row
 * list with an optional summary, a total and a dictionary of extra values. Success is derived
 * entirely from the return code, where "0" means success. The SetError methods switch the code to
 * "-1" and return the same instance so calls can be chained. Collection properties are created on
 * first read, so callers can add to them without checking for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 返回对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    [DataContract]
    public class ResultResponse<T>
    {
        /// <summary>
        /// Starts at "0", so a response built with the default constructor counts as successful.
        /// </summary>
        private string _returnCode = "0";

        /// <summary>
        /// 返回码
        /// </summary>
        [DataMember]
        public string ReturnCode { get { return _returnCode; } set { _returnCode = value; } }
        [DataMember]
        public bool IsSuccess { get { return _returnCode == "0"; } }
        private string _message;

        [DataMember]
        public string Message {
            get {
                // A successful response with no message reports "操作成功！" instead of null or empty.
                // A failing response returns the stored message as it is.
                if (IsSuccess && string.IsNullOrEmpty(this._message))
                {
                    return "操作成功！";
                }
                return this._message;
            }
            set {
                this._message = value;
            }
        }

        T _content;

        [DataMember]
        public T Content { get { return _content; } set { _content = value; } }
        [DataMember]
        public List<T> data { get; set; }
        List<T> _rows;

        [DataMember]
        public List<T> Rows {
            get {
                // Reading Rows never yields null, because the list is created on first access,
                // including after it has been set to null.
                if (_rows == null)
                {
                    _rows = new List<T>();
                }
                return _rows;
            }
            set { _rows = value; }
        }
        T _summary;

        [DataMember]
        public T Summary { get { return _summary; } set { _summary = value; } }
        [DataMember]
        public bool HasSummary { get {
            // True only when a summary is set and at least one row exists. Reading it creates the
            // Rows list if it was missing.
            return _summary != null && Rows.Count() > 0;
        } }
        int _total;
        [DataMember]
        public int Total { get { return _total; } set { _total = value; } }
        Dictionary<string, object> _types;

        /// <summary>
        /// Has no setter, so values enter only through the Attach methods or by mutating the
        /// returned dictionary.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> Types {
            get {
                if (_types == null)
                {
                    _types = new Dictionary<string, object>();
                }
                return _types;
                
            }
        }
        List<Dictionary<string, string>> _typesList;

        [DataMember]
        public List<Dictionary<string, string>> TypesList
        {
            get
            {
                if (_typesList == null)
                {
                    _typesList = new List<Dictionary<string, string>>();
                }
                return _typesList;
            }
            set
            {
                _typesList = value;
            }
        }

        public ResultResponse()
        {

        }

        public ResultResponse(string returnCode, string message)
        {
            this._returnCode = returnCode;
            this._message = message;
            
        }

        public void Attach(string key, object value)
        {
            // Dictionary.Add throws if the key already exists. The dictionary overloads check for
            // the key first and overwrite instead.
            Types.Add(key, value);
        }

        public void Attach(Dictionary<string, object> values)
        {
            // Merges into the existing values: existing keys are overwritten, new keys are added,
            // and keys not present in values are kept.
            foreach (var key in values.Keys)
            {
                if (Types.ContainsKey(key))
                {
                    Types[key] = values[key];
                }
                else
                {
                    Attach(key, values[key]);
                }
            }
        }

        /// <summary>
        /// 加载系列为文本值的数据
        /// </summary>
        /// <param name="values"></param>
        public void Attach(Dictionary<string, string> values)
        {
            foreach (var key in values.Keys)
            {
                if (Types.ContainsKey(key))
                {
                    Types[key] = values[key];
                }
                else
                {
                    // String values are stored as objects, so GetTypeValue returns them typed as
                    // object.
                    Attach(key, values[key]);
                }
            }
        }

        public object GetTypeValue(string typeKey)
        {
            // Returns null for an unknown key instead of throwing.
            if (Types.ContainsKey(typeKey))
            {
                return Types[typeKey];
            }
            return null;
        }

        public ResultResponse<T> SetSysError(string errorMessage = "操作失败，请稍后再尝试！")
        {
            // Setting the code to "-1" makes IsSuccess false, so the supplied message is returned
            // as it is.
            this.ReturnCode = "-1";
            Message = errorMessage;
           
            return this;
        }

        public ResultResponse<T> SetError(string errorMessage)
        {
            this.ReturnCode = "-1";
            Message = errorMessage;

            return this;
        }
    }

}
