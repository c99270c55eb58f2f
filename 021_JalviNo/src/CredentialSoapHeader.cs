/*
 * Carries a branch number, cash-register id and MAC address as plain settable properties of a SOAP
 * header.
 */
using System.Web.Services.Protocols;

/// <summary>
/// Deriving from SoapHeader lets ASP.NET web services read these values from a request's SOAP
/// header.
/// </summary>
public class CredentialSoapHeader : SoapHeader
{
    private string _branchNo;
    /// <summary>
    /// 店ID
    /// </summary>
    public string BranchNo
    {
        get { return _branchNo; }
        set { _branchNo = value; }
    }
    private string _posId;
    /// <summary>
    /// 收银机ID
    /// </summary>
    public string PosId
    {
        get { return _posId; }
        set { _posId = value; }
    }
    private string _macAddress;
    /// <summary>
    /// MAC地址
    /// </summary>
    public string MacAddress
    {
        get { return _macAddress; }
        set { _macAddress = value; }
    }
}
