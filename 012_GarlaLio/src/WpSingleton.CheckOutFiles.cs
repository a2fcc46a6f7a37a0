namespace GarlaLio
{
    sealed partial class WpSingleton
    {
        /// <summary>
        /// The local file compared with <see cref="ServerFilePath"/> before a check-out or check-in
        /// (MainWindow.CheckFileMatch). Nothing sets it, so it reads null.
        /// </summary>
        public string LocalFilePath { get; set; }

        /// <summary>
        /// The server file compared with <see cref="LocalFilePath"/>. Nothing sets it, so it reads null.
        /// </summary>
        public string ServerFilePath { get; set; }
    }
}
