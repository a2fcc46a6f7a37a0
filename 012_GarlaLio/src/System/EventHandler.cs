namespace System
{
    /// <summary>
    /// Event handler whose sender is typed; beside EventArgs&lt;T&gt; in namespace System.
    /// </summary>
    public delegate void EventHandler<TSender, TEventArgs>(TSender sender, TEventArgs e);

    /// <summary>
    /// Carries the value about to be set; a handler sets Cancel to keep the old one.
    /// </summary>
    public class CancelEventArgs<T> : ComponentModel.CancelEventArgs
    {
        public CancelEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
