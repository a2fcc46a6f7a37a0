namespace GarlaLio.MVVM.ViewModel
{
    /// <summary>
    /// A view model or tree item whose changes are saved with its page: IsDirty tells the page
    /// (and a parent tree item) that there is something to save.
    /// </summary>
    public interface IPersistentViewModel
    {
        bool IsDirty { get; }
    }
}
