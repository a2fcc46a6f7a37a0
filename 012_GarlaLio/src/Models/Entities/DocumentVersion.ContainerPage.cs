using System;
using System.Xml.Serialization;
using GarlaLio.Documents;
using GarlaLio.Helpers.Reflection;

namespace GarlaLio.Models.Entities
{
    public partial class DocumentVersion
    {
        public partial class SingleDocumentContainer
        {
            /// <summary>
            /// The page's sources; no stored field holds them, so a loaded version has none.
            /// </summary>
            [XmlIgnore]
            public object PageSources { get; set; }

            /// <summary>
            /// This container when its stored class names no page class of the program (it is printed
            /// from its stored XML by a SynXMLPage), else null.
            /// </summary>
            public SingleDocumentContainer AsSynXMLPage()
            {
                Type pageType = string.IsNullOrWhiteSpace(FullClassName) ? null : Type.GetType(ActivatorHelper.ToCodeName(FullClassName), false);
                return pageType != null && typeof(WpBasicPage).IsAssignableFrom(pageType) ? null : this;
            }
        }
    }
}
