/*
 * Keeps, for each branch, a count of retries left for the pre-processing in
 * AutoDoBranchDownDataBll, plus a blocking sleep measured in minutes that is used between retry
 * rounds. OnValidate records a failure and Remove clears a branch after success. ErrBranchCount
 * and ErrBranchs report which branches still wait for a retry.
 */
using System.Collections.Generic;

namespace EVMETOR.Common.ComFun
{
    public class DictErrorManager
    {
        public void Sleep(int min = 1)
        {
            // Blocks the calling thread for min minutes. 60000*min is int arithmetic, so min must
            // stay at or below 35791 to fit.
            System.Threading.Thread.Sleep(60000*min);
        }

        /// <summary>
        /// Maps a branch number to its retries left. A branch is present only while it has at least
        /// one retry to go.
        /// </summary>
        private Dictionary<string, int> _dictError;
        public Dictionary<string, int> DictError
        {
            get { return _dictError; }
            private set { _dictError = value; }
        }

        public DictErrorManager()
        {
            DictError = new Dictionary<string, int>();
        }

        /// <summary>
        /// 检验机构是否继续尝试重新预处理
        /// </summary>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public bool OnValidate(string branch_no)
        {
            // 将key为branch_no值持久为dictError
            if (!DictError.ContainsKey(branch_no))
            {
                // First failure: three retries allowed, returns false.
                DictError.Add(branch_no, 3);
                return false;
            }
            else
            {
                int errTimes = DictError[branch_no];
                // Later failures: the count goes from 3 to 2, then from 2 to 1, each returning
                // true. The failure after that removes the branch and returns false.
                errTimes--;
                if (errTimes > 0)
                {
                    DictError[branch_no] = errTimes;
                    return true;
                }
                else
                {
                    DictError.Remove(branch_no);
                    return false;
                }
            }
        }

        public void Remove(string branch_no)
        {
            if (DictError.ContainsKey(branch_no))
            {
                DictError.Remove(branch_no);
            }
        }

        public int ErrBranchCount
        {
            get
            {
                return DictError.Keys != null ? DictError.Keys.Count : 0;
            }
        }

        public List<string> ErrBranchs
        {
            get
            {
                // A new list is built on each call, so callers can change DictError while
                // iterating over it.
                List<string> lst = new List<string>();
                if (DictError.Keys != null)
                {
                    foreach (string key in DictError.Keys)
                    {
                        lst.Add(key);
                    }
                }
                return lst;
            }
        }
    }
}
