/*
 * Turns a DataTable into base64 text of its binary-serialized form, and defines the plain request
 * bodies that carry tables and check strings.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace JalviNo.CalteNo.WebApi.Common
{
    /// <summary>
    /// DataTable 传输转换: the POS reads tables as base64 of their binary-serialized form.
    /// </summary>
    public static class DataTableConvertor
    {
        /// <summary>
        /// Changes the caller's table in place before serializing: an unnamed table is renamed
        /// "Table" and its remoting format is set to binary.
        /// </summary>
        public static string ToBinaryString(DataTable table)
        {
            // A non-null table always yields non-empty base64, so an empty result only ever means
            // a null table.
            if (table == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(table.TableName))
            {
                // DataTable serialization throws when TableName is empty, so a default name is set
                // first.
                table.TableName = "Table";
            }
            table.RemotingFormat = SerializationFormat.Binary;
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, table);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }

    /// <summary>
    /// 两张表的请求体
    /// </summary>
    public class TwoDataTableDto
    {
        public DataTable dataTableOne { get; set; }
        public DataTable dataTableTwo { get; set; }
    }

    /// <summary>
    /// 校验数据与操作方式的请求体
    /// </summary>
    public class CheckdataAndModDto<T>
    {
        public string checkdata { get; set; }
        public T mod { get; set; }
    }

    /// <summary>
    /// 券包流水校验请求体
    /// </summary>
    public class CertbagFlowValidatorDto
    {
        public DataTable certDetail { get; set; }
        public string certbags_ids { get; set; }
    }
}
