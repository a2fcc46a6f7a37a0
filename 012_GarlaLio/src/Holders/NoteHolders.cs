using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace Holders
{
    // One-line proxies the note list (DocumentNoteViewModel) calls, each forwarding to the member
    // its name and call shape name.
    internal sealed class DelegateCommandFactory
    {
        /// <summary>
        /// Every call builds a new command object, so two calls never share one instance.
        /// </summary>
        internal static ICommand CreateCommand<T>(Action<T> action) { return new GarlaLio.Commands.DelegateCommand<T>(action); }
    }

    internal sealed class EditNoteWindowFactory
    {
        /// <summary>
        /// Every call gives a separate window that is not yet shown.
        /// </summary>
        internal static EditNoteWindow Create() { return new EditNoteWindow(); }
    }

    internal sealed class EditNoteWindowDocumentValue
    {
        internal static void Assign(EditNoteWindow window, WpDocumentValue value) { window.WpDocumentValue = value; }
    }

    internal sealed class NoteDocumentValue
    {
        internal static WpDocumentValue Get(Note note) { return note.WpDocumentValue; }
    }

    internal sealed class EditNoteWindowEventAggregator
    {
        internal static void SetEventAggregator(EditNoteWindow window, IEventAggregator eventAggregator) { window.EventAggregator = eventAggregator; }
    }

    internal sealed class SizeHeight
    {
        /// <summary>
        /// Size is a struct. The ref parameter only avoids a copy, and the value is read but not
        /// changed.
        /// </summary>
        internal static double GetHeight(ref Size size) { return size.Height; }
    }

    internal sealed class WindowHeight
    {
        internal static void SetHeight(Window window, double height) { window.Height = height; }
    }

    internal sealed class ObjectListFactory
    {
        internal static List<object> Create() { return new List<object>(); }
    }

    internal sealed class DocumentNodeDocument
    {
        internal static void SetDocument(DocumentNodeViewModel node, WpDocument document) { node.WpDocument = document; }
    }

    internal sealed class DocumentNodeTitle
    {
        internal static void SetTitle(DocumentNodeViewModel node, string title) { node.Title = title; }
    }

    internal sealed class DocumentDisplayName
    {
        internal static string GetUserdefinedNameOrDefault(WpDocument document) { return document.UserdefinedNameOrDefault; }
    }

    internal sealed class ObjectCollectionAdder
    {
        /// <summary>
        /// Each Add raises CollectionChanged once, so bound views update per item.
        /// </summary>
        internal static void Add(ObservableCollection<object> collection, object item) { collection.Add(item); }
    }

    internal sealed class DocumentValueDocumentId
    {
        /// <summary>
        /// Guid is a value type, so the caller receives its own copy of the id.
        /// </summary>
        internal static Guid GetDocumentId(WpDocumentValue value) { return value.WpDocumentId; }
    }

    internal sealed class DocumentNodeChildren
    {
        internal static void SetHasChildren(DocumentNodeViewModel node, bool hasChildren) { node.HasChildren = hasChildren; }
    }
}
