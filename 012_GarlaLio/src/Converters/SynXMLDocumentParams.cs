using System;
using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace GarlaLio.Converters {
    /// <summary>
    /// Поведение при экспорте определяется работой этого класса
    /// </summary>
    public class SynXMLDocumentParams {
     
        bool _showBookmarks = false;
        bool _showAttachments = false;
        bool _hideCompanyLogo = false;
        RessourceItem _companyLogoRessourceItem = null;
        Dictionary<String, String> _extraParams= new Dictionary<string, string>();
        List<RessourceItem> _ressources = new List<RessourceItem>();

        /// <summary>
        /// Shared instance used as the defaults. Its setters and ExtraParams are mutable, so a
        /// change here affects every caller that relies on the defaults.
        /// </summary>
        public static readonly SynXMLDocumentParams DefaultParams = new SynXMLDocumentParams();

        /// <summary>
        /// Отобразить закладки с информацией о документе 
        /// </summary>
        public bool ShowBookmarks { get => _showBookmarks; set => _showBookmarks = value; }

        /// <summary>
        /// Отобразить скрытые страницы с вложениями
        /// </summary>
        public bool ShowAttachments { get => _showAttachments; set => _showAttachments = value; }

        /// <summary>
        /// Defaults to false, so the logo is shown unless this is set.
        /// </summary>
        public bool HideCompanyLogo { get => _hideCompanyLogo; set => _hideCompanyLogo = value; }

        public RessourceItem CompanyLogoRessourceItem { get => _companyLogoRessourceItem; set => _companyLogoRessourceItem = value; }
        /// <summary>
        /// Read-only reference. The dictionary is created with the object, so it is never null, but
        /// callers may add or remove entries.
        /// </summary>
        public Dictionary<string, string> ExtraParams { get => _extraParams; }

        /// <summary>
        /// Resources handed to the export, in the order added (e.g. the index entry of a version).
        /// </summary>
        public List<RessourceItem> Ressources { get => _ressources; }

        public void Add(RessourceItem item) {
            _ressources.Add(item);
        }
    }
}
