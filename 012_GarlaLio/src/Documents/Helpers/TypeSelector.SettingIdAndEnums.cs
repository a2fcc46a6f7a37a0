using System;

namespace GarlaLio.Documents.Helpers
{
    public partial class TypeSelector
    {
        /// <summary>
        /// Id of the setting the selector stands for (the general-questions page matches it with
        /// <see cref="GarlaLio.Models.Entities.WpSetting.DomainId"/>); nothing sets it, so it reads Guid.Empty
        /// and matches no stored setting.
        /// </summary>
        public Guid RelatedId { get; set; }

        /// <summary>Caption the general-questions page extends by the stored choice.</summary>
        public string Text { get; set; }

        /// <summary>Named by GrundsatzfragenPage.xaml's ObjectDataProvider "locationName"; no code lists members.</summary>
        public enum LocationName
        {
        }

        /// <summary>Named by GrundsatzfragenPage.xaml's ObjectDataProvider "objectSizes"; no code lists members.</summary>
        public enum TypeSelectorSizes
        {
        }
    }
}
