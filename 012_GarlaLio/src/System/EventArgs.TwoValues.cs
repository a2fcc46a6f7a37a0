/*
 * Event arguments with two values. The first is passed to the single-value base.
 */
using System;

namespace System
{
    public class EventArgs<T1, T2> : EventArgs<T1>
    {
        public EventArgs(T1 value, T2 value2)
            : base(value)
        {
            Value2 = value2;
        }

        public T2 Value2 { get; set; }
    }
}
