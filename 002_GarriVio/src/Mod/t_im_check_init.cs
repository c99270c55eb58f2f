/*
 * Holds four string settings as one plain record, with each property storing or returning its
 * private field and no checks.
 */
using GarriVio.Com;

namespace GarriVio.Mod
{
    public class t_im_check_init
    {
        private string oper_range;
        private string check_cls;
        /// <summary>
        /// This is a separate value from BranchInfo.Branch_no, and nothing in either class keeps
        /// the two in step.
        /// </summary>
        private string branch_no;
        private string other1;

        public string Oper_range
        {
            get
            {
                return this.oper_range;
            }
            set
            {
                oper_range = value;
            }
        }
        public string Check_cls
        {
            get
            {
                return this.check_cls;
            }
            set
            {
                check_cls = value;
            }
        }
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
        public string Other1
        {
            get
            {
                return this.other1;
            }
            set
            {
                other1 = value;
            }
        }

        /// <summary>
        /// The constructor sets nothing, so all four values start null, and a field left unset
        /// reads back as null rather than an empty string.
        /// </summary>
        public t_im_check_init()
        {
            
        }
    }
}
