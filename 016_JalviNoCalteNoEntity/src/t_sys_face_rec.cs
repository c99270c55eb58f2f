using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_face_rec实体类
    /// </summary>
    public class t_sys_face_rec : BaseEntity
    {
        #region Model

        /// <summary>
        /// 门店编码
        /// </summary>		
        public string branch_no { get; set; }


        /// <summary>
        /// 设备编码
        /// </summary>		
        public string face_device_id { get; set; }


        /// <summary>
        /// 设备类型
        /// </summary>		
        public string face_device_type { get; set; }


        /// <summary>
        /// 时间间隔
        /// </summary>		
        public int face_time_space { get; set; }


        /// <summary>
        /// 重复归属时间
        /// </summary>		
        public int face_time_cast { get; set; }

        #endregion Model

    }
}
