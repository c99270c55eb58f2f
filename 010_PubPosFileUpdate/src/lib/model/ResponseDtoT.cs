/*
 * Base response that carries a success flag, a message, an error code and raw JSON text.
 */
namespace PubPosFileUpdate.lib.model
{
    public class ResponseDto
    {
        public bool success { get; set; }

        public string message { get; set; }

        public string ErrorCode { get; set; }

        public string JsonContent { get; set; }

        /// <summary>
        /// A new response means success, with an empty message and error code; JsonContent stays
        /// null until it is set.
        /// </summary>
        public ResponseDto()
        {
            success = true;
            message = string.Empty;
            ErrorCode = string.Empty;
        }
    }
}
