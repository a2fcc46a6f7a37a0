namespace GarlaLio
{
    sealed partial class WpSingleton
    {
        /// <summary>Whether the working-papers file is shown (folder contents: user-defined sub-folders); nothing sets it.</summary>
        public bool IsArbeitspapiere { get; set; }
    }
}
