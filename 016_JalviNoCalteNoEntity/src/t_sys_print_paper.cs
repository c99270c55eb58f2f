/*
 * Paper size record with string id and name, decimal width and height, and three strings with
 * defaults: isSYS "0", editable "1" and unit "mm". Equality and hashing use id alone.
 */
using Newtonsoft.Json;

namespace JalviNo.CalteNo.Entity
{
	public class t_sys_print_paper : BaseEntity
	{
		/// <summary>PRINT_PAPER#3217-纸张代码#20,0</summary>
		public string id { get; set; }
		/// <summary>PRINT_PAPER#3217-纸张名称#120</summary>
		public string name { get; set; }
		/// <summary>
		/// The default holds only for instances made with new; any setter call replaces it, null
		/// included.
		/// </summary>
		private string _isSYS = "0";
		/// <summary>PRINT_PAPER#3217-是否是注入到系统固有</summary>
		public string isSYS {
            get
            {
                return this._isSYS;
            }
            set
            {
                this._isSYS= value;
            }
        }

        private string _editable = "1";
        /// <summary>PRINT_PAPER#3217-可编辑</summary>

        public string editable {
            get
            {
                return _editable;
            }
            set
            {
                _editable = value;
            }
        }
        /// <summary>PRINT_PAPER#3217-宽</summary>
        public decimal width { get; set; }
		/// <summary>PRINT_PAPER#3217-高</summary>
		public decimal height { get; set; }

        private string _unit = "mm";
        /// <summary>
        /// PRINT_PAPER#3217-宽高单位#mm
        /// </summary>
        public string unit {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }

        public override bool Equals(object obj)
        {
            t_sys_print_paper t = obj as t_sys_print_paper;
            // A non-paper or null obj fails the as cast and returns false. Otherwise string ==
            // compares ordinally, so papers with id "A4" but different widths are equal, and two
            // null ids are equal too.
            if (t != null && t.id == this.id)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null id hashes to 0, which stays consistent with Equals treating all null-id
            // papers as equal.
            return this.id == null ? 0 : this.id.GetHashCode();
        }
    }
}
