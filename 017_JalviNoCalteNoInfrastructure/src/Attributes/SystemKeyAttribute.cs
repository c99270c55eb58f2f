/*
 * Attribute that carries one key name string, fixed by its constructor and readable but not
 * settable from outside the class.
 */
using System;

namespace JalviNo.CalteNo.Infrastructure.Attributes
{
    /// <summary>
    /// 系统键标识
    /// </summary>
    public class SystemKeyAttribute : Attribute
    {
        public string KeyName
        {
            get;
            private set;
        }

        public SystemKeyAttribute(string keyName)
        {
            KeyName = keyName;
        }
    }
}
