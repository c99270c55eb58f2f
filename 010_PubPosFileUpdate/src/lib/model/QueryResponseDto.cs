/*
 * Extends the base response with one master record and a list of detail records.
 */
using System.Collections.Generic;

namespace PubPosFileUpdate.lib.model
{
    public class QueryResponseDto<TM, TD> : ResponseDto
    {
        public TM Master { get; set; }
        public List<TD> Details { get; set; }
    }
}
