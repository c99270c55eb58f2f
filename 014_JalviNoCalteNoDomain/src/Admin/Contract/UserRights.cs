/*
 * Defines permission shapes: DataRight pairs a data-right type with a list of codes,
 * OperationRights describes one menu function with boolean grants, and t_OperationRights mirrors
 * it with every grant held as a string. UserRights has no members. No conversion between the two
 * rights classes happens here.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.PublicComponent;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// Has no members; it adds no state or behaviour.
    /// </summary>
    public class UserRights
    {
    }

    public class DataRight
    {
        public DataRightType dataRightType;
        /// <summary>
        /// Starts as an empty list, so a new instance has a type but no codes until some are added.
        /// </summary>
        public List<string> typeList = new List<string>();
    }

    /// <summary>
    /// Every grant field starts false and menu_order starts at 0, so a new instance grants nothing
    /// until its fields are set.
    /// </summary>
    public class OperationRights
    {
        public string funcId;
        public string funcName;

        /// <summary>
        /// 子系统编码 
        /// </summary>
        public string moduleId;

        public string moduleName;
        /// <summary>
        /// 菜单编码
        /// </summary>
        public string menuId;
        public string menuName;
        public string menuUrl;
        /// <summary>
        /// 菜单类型,2HTML,3,WEB
        /// </summary>
        public string menuType;
        /// <summary>
        /// 菜单参数(菜单打开时,串传参数)
        /// </summary>
        public string menuParameter;

        public string net_flag;


        /// <summary>
        /// 联网打开参数(该参数在打开DLL时使用,该参数放在打开协议的参数处)
        /// </summary>
        public string net_open_parameter;

        /// <summary>
        /// 打开权限
        /// </summary>
        public bool openGrant = false;
        /// <summary>
        /// 编辑权限
        /// </summary>
        public bool editGrant = false;

        /// <summary>
        /// 删除权限
        /// </summary>
        public bool deleteGrant = false;

        /// <summary>
        /// 审核权限
        /// </summary>
        public bool approveGrant = false;

        /// <summary>
        /// 设置权限
        /// </summary>
        public bool settingGrant = false;

        /// <summary>
        /// 打印权限
        /// </summary>
        public bool printGrant = false;

        /// <summary>
        /// 导出权限
        /// </summary>
        public bool exportGrant = false;

        /// <summary>
        /// 改变价格权限
        /// </summary>
        public bool changePriceGrant = false;

        /// <summary>
        /// 改变打印设置权限
        /// </summary>
        public bool printSetGrant = false;

        /// <summary>
        /// 菜单排序
        /// </summary>
        public int menu_order = 0;

        /// <summary>
        /// 是否控制单据权限
        /// </summary>
        public bool stopSheet = false;

        /// <summary>
        /// 是否新工具条菜单
        /// </summary>
        public bool isNewMenu = false;
    }

    /// <summary>
    /// 原因权限相关属性全部改成字符串,是为了兼容原始c++后台的权限转换.   
    /// 因为原始c++后台数据库字段类型是char类型来存储的(1-是,0-否),c#存条件时会转换成decimal类型,导致查询出来的权限数据为空.
    /// </summary>
    public class t_OperationRights
    {
        /// <summary>
        /// 菜单唯一标识
        /// </summary>
        public string funcId { get; set; }

        /// <summary>
        /// These auto-properties share names with the public fields of OperationRights, so copying
        /// by member name can line the two classes up.
        /// </summary>
        public string funcName { get; set; }

        public string moduleId { get; set; }

        public string moduleName { get; set; }

        public string menuId { get; set; }

        public string menuName { get; set; }

        public string menuUrl { get; set; }

        /// <summary>
        /// 菜单类型(1:winfrom,2:html)
        /// </summary>
        public string menuType { get; set; }

        public string menuParameter { get; set; }

        public string net_flag { get; set; }

        public string net_open_parameter { get; set; }

        /// <summary>
        /// Each grant is a string, not a bool; a value other than the documented codes is stored as
        /// given, and an unset grant is null rather than false.
        /// </summary>
        public string openGrant { get; set; }

        public string editGrant { get; set; }

        public string deleteGrant { get; set; }

        public string approveGrant { get; set; }

        public string settingGrant { get; set; }

        public string printGrant { get; set; }

        public string exportGrant { get; set; }

        public string changePriceGrant { get; set; }

        public string printSetGrant { get; set; }

        /// <summary>
        /// menu_order is the only int property, the same type as in OperationRights, so it starts
        /// at 0 rather than null.
        /// </summary>
        public int menu_order { get; set; }

        public string stopSheet { get; set; }

        public string isNewMenu { get; set; }
    }
}
