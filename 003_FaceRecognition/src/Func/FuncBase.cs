using FaceRecognition.Model;
using System;

namespace FaceRecognition.Func
{
    /// <summary>
    /// 函式基型
    /// </summary>
    /// <typeparam name="T">泛型(類型參數)</typeparam>
    /// <typeparam name="S">泛型(類型參數)</typeparam>
    abstract class FuncBase<T, S>
    {
        /// <summary>
        /// 函式取消狀態(FuncCancelStatus)
        /// </summary>
        protected bool isCancel;

        /// <summary>
        /// 函式取消狀態(FuncCancelStatus) 的異步保護物件
        /// </summary>
        protected object isCancelLock = new object();
        //用來保護 isCancel

        /// <summary>
        /// (外部調用訪問)函式取消狀態(FuncCancelStatus) 的異步訪問屬性
        /// </summary>
        internal bool IsCancel
        {
            get
            {
                bool cancel;
                // Reads and writes both take isCancelLock, so a cancel flag set on one thread is
                // seen by a function running on another.
                lock (isCancelLock)
                {
                    cancel = isCancel;
                }

                return cancel;
            }
            set
            {
                // Takes the same lock as the getter so the write and later reads stay ordered.
                lock (isCancelLock)
                {
                    isCancel = value;
                }
            }
        }

        /// <summary>
        /// 用來進行 登錄 的虛擬函數
        /// </summary>
        /// <param name="param">用戶參數</param>
        /// <returns></returns>
        internal abstract FuncResult<bool> SignIn(S param);

        /// <summary>
        /// 函數
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        internal abstract FuncResult<T> Func(S param);
    }
}
