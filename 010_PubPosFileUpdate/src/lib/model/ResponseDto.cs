/*
 * Extends the base response with a single typed Result payload.
 */
namespace PubPosFileUpdate.lib.model
{
    public class ResponseDto<T> : ResponseDto
    {
        public T Result { get; set; }
    }
}
