/*
 * Sends a diagnostic log file and its identifying details to a SOAP service in one
 * document/literal wrapped call, which returns success as a bool.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace JalviNo.CalteNo.Transfer.WebServiceLog
{
    /// <summary>
    /// Client of the diagnostic-log SOAP service; Url is set by the caller (local setting ws_uploadLog).
    /// </summary>
    [WebServiceBinding(Name = "LogWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class LogWebService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/UpLoadLogInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool UpLoadLogInfo(string timeStamp, string lockNum, string pos, string sign, string fileName, [System.Xml.Serialization.XmlElement(DataType = "base64Binary")] byte[] fileData, string product, string dbVer, string sqlVer, int updVer, string branchName, string recNo)
        {
            // Invoke serializes these arguments into the request in the method's declared
            // parameter order, with fileData sent as base64.
            object[] results = this.Invoke("UpLoadLogInfo", new object[] { timeStamp, lockNum, pos, sign, fileName, fileData, product, dbVer, sqlVer, updVer, branchName, recNo });
            // The service's return value comes back as the first element and is cast to bool.
            return (bool)results[0];
        }
    }
}
