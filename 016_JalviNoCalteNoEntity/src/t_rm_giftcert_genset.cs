 

/*
 * Stores the settings for generating gift-certificate numbers for one cert_code: the generation
 * type, the random-digit count, a fixed prefix and suffix, a prefix type, a sequential start
 * number and a step. Each property reads and writes its own private backing field, and those
 * fields carry initial values, so an instance built without calling any setter is already filled
 * in instead of holding nulls.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 礼券表实体
	/// </summary>
    public class t_rm_giftcert_genset : BaseEntity
	{
		
		
		#region Model
        public string cert_code
        {
            get { return _cert_code; }
            set { _cert_code = value; }
        }
		/// <summary>
		/// 生成类型
		/// </summary>
        public string gen_type
        {
            get { return _gen_type; }
            set { _gen_type = value; }
        }
		/// <summary>
		/// 随机数位数
		/// </summary>
        public int random_num
        {
            get { return _random_num; }
            set { _random_num = value; }
        }
		/// <summary>
		/// 固定前缀
		/// </summary>
        public string prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }
		/// <summary>
		/// 固定后缀
		/// </summary>
        public string suffiex
        {
            get { return _suffiex; }
            set { _suffiex = value; }
        }
        public string prefix_type
        {
            get { return _prefix_type; }
            set { _prefix_type = value; }
        }
		/// <summary>
		/// 顺序开始号码
		/// </summary>
        public string start_no
        {
            get { return _start_no; }
            set { _start_no = value; }
        }
		/// <summary>
		/// 步长
		/// </summary>
        public int step
        {
            get { return _step; }
            set { _step = value; }
        }
		#endregion Model
        #region private

        /// <summary>
        /// The string backing fields start as empty strings, not null, so reading cert_code,
        /// gen_type, prefix, suffiex or start_no on a fresh instance needs no null check.
        /// </summary>
        private string _cert_code = string.Empty;
        private string _gen_type = string.Empty;
        /// <summary>
        /// A fresh instance reports random_num 6 and step 6 until a caller sets them, and the
        /// setters accept any int, including 0 or a negative value.
        /// </summary>
        private int _random_num = 6;
        private string _prefix = string.Empty;
        private string _suffiex = string.Empty;
        /// <summary>
        /// prefix_type starts as the one-character string "0" rather than empty like the other
        /// strings.
        /// </summary>
        private string _prefix_type = "0";
        private string _start_no = string.Empty;
        private int _step = 6;
        #endregion
    }
}
