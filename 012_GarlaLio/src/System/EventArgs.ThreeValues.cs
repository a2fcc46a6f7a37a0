/*
 * Event arguments carrying three values. The first two are stored by the two-value base.
 */
using System;

namespace System
{
    public class EventArgs<T1, T2, T3> : EventArgs<T1, T2>
    {
        public EventArgs(T1 value, T2 value2, T3 value3)
            : base(value, value2)
        {
            Value3 = value3;
        }

        public T3 Value3 { get; set; }
    }
}
