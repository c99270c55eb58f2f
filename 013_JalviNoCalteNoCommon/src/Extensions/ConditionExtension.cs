using System;

namespace JalviNo.CalteNo.Common.Extensions
{
    /// <summary>
    /// 条件执行: value.If(condition).Then(action) runs the action on the value only when the condition holds
    /// (021 shop4 PosService names the table it hands back this way).
    /// </summary>
    public static class ConditionExtension
    {
        public static Condition<T> If<T>(this T value, Func<T, bool> condition)
        {
            return new Condition<T>(value, condition != null && condition(value));
        }
    }

    /// <summary>A value and whether its condition held.</summary>
    public sealed class Condition<T>
    {
        private readonly T _value;
        private readonly bool _holds;

        internal Condition(T value, bool holds)
        {
            _value = value;
            _holds = holds;
        }

        /// <summary>Runs the action when the condition held; the value either way.</summary>
        public T Then(Action<T> action)
        {
            if (_holds && action != null)
            {
                action(_value);
            }
            return _value;
        }
    }
}
