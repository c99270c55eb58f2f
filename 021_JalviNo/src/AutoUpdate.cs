using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

/// <summary>
/// AutoUpdate 的摘要说明
/// </summary>
public class AutoUpdate
{
    /// <summary>
    /// 当前版本
    /// </summary>
    public int Version { get; set; }
    /// <summary>
    /// 更新文件列表
    /// </summary>
    public List<UpdateFile> FileLists { get; set; }
    /// <summary>
    /// Leaves FileLists null until a caller assigns a list.
    /// </summary>
    public AutoUpdate()
    {
    }
}
/// <summary>
/// 文件更新类
/// </summary>
public class UpdateFile
{
    #region "属性变量"
    private string _name = string.Empty;
    /// <summary>
    /// 本地文件名
    /// </summary>
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    private string _serverName = string.Empty;
    /// <summary>
    /// 服务器文件名
    /// </summary>
    public string ServerName
    {
        get { return _serverName; }
        set { _serverName = value; }
    }

    /// <summary>
    /// Starts empty rather than null, like the other string fields, so Equals compares "" to ""
    /// when nothing was set.
    /// </summary>
    private string _lastver = string.Empty;
    /// <summary>
    /// 文件更新时间，要求文件后四位为数字
    /// </summary>
    public string LastVer
    {
        get { return _lastver; }
        set { _lastver = value; }
    }

    private int _size;
    /// <summary>
    /// 文件大小
    /// </summary>
    public int Size
    {
        get { return _size; }
        set { _size = value; }
    }
    #endregion

    #region "列名"
    /// <summary>
    /// 文件更新模型的属性Name对应的数据列名
    /// </summary>
    public static readonly string ColName = "Name";

    /// <summary>
    /// 文件更新模型的属性ServerName对应的数据列名
    /// </summary>
    public static readonly string ColServerName = "ServerName";

    /// <summary>
    /// 文件更新模型的属性LastVer对应的数据列名
    /// </summary>
    public static readonly string ColLastVer = "LastVer";

    /// <summary>
    /// 文件更新模型的属性Size对应的数据列名
    /// </summary>
    public static readonly string ColSize = "Size";
    #endregion

    /// <summary>
    /// 该方法用来判读俩个文件更新信息是否相同
    /// </summary>
    /// <param name="obj">此次要对比的文件更新</param>
    /// <returns>如果对比的结果相同返回true,否则返回false</returns>
    public override bool Equals(object obj)
    {
        // Two entries count as equal when Name and LastVer match; ServerName and Size are ignored,
        // so one file at two different sizes compares equal.
        UpdateFile objTemp = obj as UpdateFile;
        return (objTemp != null && Name == objTemp.Name && LastVer == objTemp.LastVer);
    }

    /// <summary>
    /// 用来获取当前对象内存中的hashcode值
    /// </summary>
    /// <returns>当前对象内存中的HashCode值</returns>
    public override int GetHashCode()
    {
        // The hash is built from Name and LastVer, the same fields Equals compares, so equal entries
        // hash alike.
        int hash = (Name == null) ? 0 : Name.GetHashCode();
        return unchecked(hash * 31 + ((LastVer == null) ? 0 : LastVer.GetHashCode()));
    }


    /// <summary>
    /// 获得文件更新模型所对应的名称
    /// </summary>
    /// <returns>返回文件名称</returns>
    public override string ToString()
    {
        // A null set through the Name setter still prints as an empty string here.
        return Name ?? string.Empty;
    }
}
