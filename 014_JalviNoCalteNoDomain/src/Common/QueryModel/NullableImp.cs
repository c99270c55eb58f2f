namespace JalviNo.CalteNo.Domain.Common.QueryModel
{
    /// <summary>
    /// Wraps a value that may be missing (TipMessageService: a month aim that is not set).
    /// </summary>
    public class NullableImp<T>
    {
        private readonly T _value;

        public NullableImp(T value)
        {
            _value = value;
        }
    }
}
