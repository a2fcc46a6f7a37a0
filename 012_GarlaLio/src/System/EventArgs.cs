/*
 * Generic EventArgs carrying one settable value of type T.
 */
using System;

namespace System
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
