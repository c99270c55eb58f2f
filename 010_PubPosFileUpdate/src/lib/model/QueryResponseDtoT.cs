using System.Collections.Generic;

namespace PubPosFileUpdate.lib.model
{
    /// <summary>
    /// A response carrying a list of rows of type T (the updater's temp-file list, with the zip in message).
    /// </summary>
    public class QueryResponseDto<T> : ResponseDto
    {
        public List<T> Result { get; set; }
    }
}
