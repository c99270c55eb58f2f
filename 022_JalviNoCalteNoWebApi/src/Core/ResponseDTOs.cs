using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 返回DTO基类: success starts true; a controller sets it false with a message on any failure.
    /// </summary>
    public class BaseResponseDTO
    {
        public BaseResponseDTO()
        {
            this.success = true;
            this.message = string.Empty;
        }
        public bool success { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// 表格返回DTO: rows and footer start empty so controllers can AddRange straight away.
    /// </summary>
    public class GridResponseDTO<T> : BaseResponseDTO
    {
        public GridResponseDTO()
        {
            this.rows = new List<T>();
            this.footer = new List<T>();
        }
        public List<T> rows { get; set; }
        public List<T> footer { get; set; }
        public int total { get; set; }
    }

    /// <summary>
    /// 单条返回DTO: count tells a missing record (0) from an ambiguous one (more than 1).
    /// </summary>
    public class QueryOneResponseDTO<T> : BaseResponseDTO
    {
        public T data { get; set; }
        public int count { get; set; }
    }

    /// <summary>
    /// 列表返回DTO
    /// </summary>
    public class QueryListResponseDTO<T> : BaseResponseDTO
    {
        public QueryListResponseDTO()
        {
            this.data = new List<T>();
        }
        public List<T> data { get; set; }
    }

    /// <summary>
    /// 导出返回DTO: the path of the file written on the server.
    /// </summary>
    public class ExportResponseDTO : BaseResponseDTO
    {
        public string filePath { get; set; }
    }

    /// <summary>
    /// 新增返回DTO: the record as stored.
    /// </summary>
    public class InsertResponseDTO<T> : BaseResponseDTO
    {
        public T data { get; set; }
    }

    /// <summary>
    /// 审核返回DTO: the approved master, the per-line errors and the field the page should focus.
    /// </summary>
    public class ApproveResponseDTO<T> : BaseResponseDTO
    {
        public ApproveResponseDTO()
        {
            this.detail_errors = new List<DetailError>();
        }
        public T master { get; set; }
        public List<DetailError> detail_errors { get; set; }
        public JalviNo.CalteNo.Domain.Core.FocusHelper focus { get; set; }
    }

    /// <summary>
    /// 商品选择返回DTO
    /// </summary>
    public class GetItemsResponseDTO<T> : BaseResponseDTO
    {
        public T item { get; set; }
        public int itemCount { get; set; }
    }

    /// <summary>
    /// 树形返回DTO
    /// </summary>
    public class TreeResponseDTO<T> : BaseResponseDTO
    {
        public TreeResponseDTO()
        {
            this.nodes = new List<TreeNode<T>>();
        }
        public List<TreeNode<T>> nodes { get; set; }
        public string pid { get; set; }
    }

    /// <summary>
    /// 树节点 (easyui tree: id, text, state, attributes)
    /// </summary>
    public class TreeNode<T>
    {
        public string id { get; set; }
        public string text { get; set; }
        public string state { get; set; }
        public T attributes { get; set; }

        public static TreeNode<T> NewNode(string id, string text, string state, T attributes)
        {
            return new TreeNode<T> { id = id, text = text, state = state, attributes = attributes };
        }
    }

    /// <summary>
    /// 主表校验返回DTO
    /// </summary>
    public class ValidateMasterResponseDTO : BaseResponseDTO
    {
    }

    /// <summary>
    /// 报表合计: the totals row, the row count and the time the totals were built.
    /// </summary>
    public class ReportSumDTO<T>
    {
        public T row { get; set; }
        public int total { get; set; }
        public DateTime? time { get; set; }
    }
}
