/*
 * Holds one branch record as four string values, each read and written through a property that
 * passes straight to its private field, with no checks or conversion.
 */
using GarriVio.Com;

namespace GarriVio.Mod
{
    public class BranchInfo
    {
        private string branch_no;
        private string branch_name;
        private string trade_type;
        private string branch_up;
        
        public string Branch_no
        {
            get
            {
                return this.branch_no;
            }
            set
            {
                branch_no = value;
            }
        }
        public string Branch_name
        {
            get
            {
                return this.branch_name;
            }
            set
            {
                branch_name = value;
            }
        }
        public string Trade_type
        {
            get
            {
                return this.trade_type;
            }
            set
            {
                trade_type = value;
            }
        }
        public string Branch_up
        {
            get
            {
                return this.branch_up;
            }
            set
            {
                branch_up = value;
            }
        }
        /// <summary>
        /// The constructor sets nothing, so all four fields start null, and any string a caller
        /// assigns, including null or empty, is kept exactly as given.
        /// </summary>
        public BranchInfo()
        {
            
        }
    }
}
