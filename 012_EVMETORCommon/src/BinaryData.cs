/*
 * Serializes a DataSet to a byte array as XML with its schema written inline, and reads such bytes
 * back into a new DataSet. The two methods pair up because ReadSchema on the read side relies on
 * the schema that WriteSchema embeds. Each method returns null when its input is null or empty, or
 * when any step throws, since exceptions are swallowed.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace EVMETOR.Common
{
    public class BinaryData
    {
        public BinaryData()
        {
        }
        /// <summary>
        /// 将数据集DataSet序列化成二进制流
        /// </summary>
        /// <param name="ds">要序列化的数据集</param>
        /// <returns>二进制流</returns>
        public static Byte[] GetBinaryData(DataSet ds)
        {
            Byte[] byteData = null;
            if (ds != null)
            {
                try
                {
                    System.IO.MemoryStream ms = new MemoryStream();
                    // Embedding the schema lets ConvertBinaryData restore table and column
                    // definitions, not just the values.
                    ds.WriteXml(ms, XmlWriteMode.WriteSchema);
                    byteData = ms.ToArray();
                    // The caller's DataSet is disposed here, so it should not be used after this
                    // call.
                    ds.Dispose();
                    ms.Close();
                    ms.Dispose();
                    ms = null;
                }
                catch
                {
                }
            }
            return byteData;
        }

        /// <summary>
        /// 将二进制流byte[]反序列化成数据集
        /// </summary>
        /// <param name="byteData">二进制流</param>
        /// <returns>反序列化后的数据集</returns>
        public static DataSet ConvertBinaryData(Byte[] byteData)
        {
            DataSet ds = null;
            if (byteData != null && byteData.Length > 0)
            {
                try
                {
                    MemoryStream ms = new MemoryStream(byteData);
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With DTDs prohibited, input containing a DOCTYPE throws, which the catch
                    // turns into a null result.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    // A null resolver means no external resources are fetched while parsing.
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(ms, settings))
                    {
                        DataSet result = new DataSet();
                        result.ReadXml(reader, XmlReadMode.ReadSchema);
                        // Assigned only after ReadXml completes, so a read that fails partway
                        // leaves ds null.
                        ds = result;
                    }
                    byteData = null;
                    ms.Close();
                    ms.Dispose();
                    ms = null;
                }
                catch
                {
                }
            }
            return ds;
        }
    }
}
