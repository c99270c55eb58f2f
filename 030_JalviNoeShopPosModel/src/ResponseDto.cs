namespace JalviNo.eShop.PosModel
{
    /// <summary>
    /// POS 接口返回: the answer of the POS REST/SOAP calls (success, message, error code and a
    /// JSON payload).
    /// </summary>
    public class ResponseDto
    {
        public bool success { get; set; }

        public string message { get; set; }

        public string ErrorCode { get; set; }

        public string JsonContent { get; set; }

        public ResponseDto()
        {
            success = true;
            message = string.Empty;
            ErrorCode = string.Empty;
        }
    }
}
