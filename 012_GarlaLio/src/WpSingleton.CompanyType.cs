using Settings = WpSoft.Properties.Settings;

namespace GarlaLio
{
    sealed partial class WpSingleton
    {
        /// <summary>Company type SK191 (relabels the size-class page); nothing sets it.</summary>
        public bool CompanyTypeSK191 { get; set; }

        /// <summary>The program's settings.</summary>
        internal Settings Settings => Settings.Default;
    }
}
