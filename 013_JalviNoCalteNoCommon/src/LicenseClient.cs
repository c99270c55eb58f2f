/*
 * Defines plain data types that are serialized to and from JSON with Newtonsoft.Json, so their
 * property names become JSON field names. They include generic request and response envelopes, a
 * content-and-signature payload, the LicenseRequest body and a set of numeric request kinds. None
 * of these types carries logic.
 */
using Newtonsoft.Json;
using System;
using System.Reflection;

namespace JalviNo.CalteNo.Common
{
    #region Request
    /// <summary>
    /// Wraps any payload with a version string. T is unconstrained here, unlike in
    /// Response&lt;T&gt;.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class Request<T>
    {
        public String Version
        {
            set;
            get;
        }

        public T Data
        {
            set;
            get;
        }
    }

    /// <summary>
    /// T must be a reference type, so a reply without a Data field deserializes with Data null.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class Response<T> where T : class
    {

        public int Code
        {
            set;
            get;
        }

        public String Message
        {
            set;
            get;
        }

        public T Data
        {
            set;
            get;
        }

        public string Version
        {
            set;
            get;
        }
    }

    [Obfuscation(Exclude = true)]
    public class Default
    {
        public String Content
        {
            set;
            get;
        }
    }

    /// <summary>
    /// Adds Sign to Default's Content, and both serialize as one flat JSON object.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class DataContent : Default
    {
        public String Sign
        {
            set;
            get;
        }
    }
    #endregion

    [Obfuscation(Exclude = true)]
    public class LicenseRequest
    {
        public Int32 RequId
        {
            set;
            get;
        }

        public Int32 ProductId
        {
            set;
            get;
        }

        public String DbHost
        {
            set;
            get;
        }

        public String DbName
        {
            set;
            get;
        }

        /// <summary>
        /// With NullValueHandling.Ignore, a null DbCheck is omitted from the JSON instead of being
        /// sent as null. OneKey below is handled the same way.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String DbCheck
        {
            set;
            get;
        }

        public String SysGuid
        {
            set;
            get;
        }

        public String BranchNo
        {
            set;
            get;
        }

        public Int32 Flag
        {
            set;
            get;
        }

        public String OperId
        {
            set;
            get;
        }

        public String Data
        {
            set;
            get;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String OneKey
        {
            set;
            get;
        }
    }

    /// <summary>
    /// The request kinds are static readonly ints rather than constants, so they cannot be used as
    /// switch case labels. The numbering has gaps: 15 to 19, 28 and 31 to 44 are unused, and 45 is
    /// listed out of order.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class LicenseRequestId
    {
        public static readonly Int32 iRequestLogin = 1;

        public static readonly Int32 iRequestLogout = 2;

        public static readonly Int32 iRequestDongleInfo = 3;

        public static readonly Int32 iRequestDelay = 4;

        public static readonly Int32 iRequestRegistered = 5;

        public static readonly Int32 iRequestPrint = 6;

        public static readonly Int32 iRequestRefresh = 7;

        public static readonly Int32 iRequestGrantInfo = 8;

        public static readonly Int32 iRequestOnLine = 9;

        public static readonly Int32 iRequestVersion = 10;

        public static readonly Int32 iRequestForciblyOut = 11;

        public static readonly Int32 iRequestLoginV2 = 12;

        public static readonly Int32 iRequestOnLineV2 = 13;

        public static readonly Int32 iRequestGrantInfoV2 = 14;


        public static readonly Int32 iRequestEncryptAmount = 20;

        public static readonly Int32 iRequestDecryptAmount = 21;

        public static readonly Int32 iRequestEncryptString = 22;

        public static readonly Int32 iRequestDecryptString = 23;

        public static readonly Int32 iRequestPbEncryptString = 24;

        public static readonly Int32 iRequestPbDecryptString = 25;

        public static readonly Int32 iRequestCheckFunValue = 26;

        public static readonly Int32 iRequestWebDataEncrypt = 45;

        public static readonly Int32 iRequestCheckFunValueV2 = 27;

        public static readonly Int32 iRequestCheckFaceRecognition = 29;

        public static readonly Int32 iRequestCheckFaceRecognitionV2 = 30;
    }
}
