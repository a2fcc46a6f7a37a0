using System;
using System.Windows.Input;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    /// <summary>
    /// Menu entry that binds one command to one document; the header shows the document's name
    /// and the id comes from the same document.
    /// </summary>
    public class DocumentMenuItemViewModel
    {
        private readonly ICommand _command;
        private readonly WpDocument _document;

        public DocumentMenuItemViewModel(ICommand command, WpDocument document)
        {
            _command = command;
            _document = document;
        }

        public ICommand Command => _command;

        /// <summary>
        /// Read from the document on every access, so a null document only fails here, not in the
        /// constructor.
        /// </summary>
        public string Header => _document.Name;

        public Guid Id => _document.Id;
    }
}
