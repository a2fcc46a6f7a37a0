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
    internal sealed class InstanceHolder0494
    {
        internal static ICommand CreateCommand<T>(Action<T> action) { return new GarlaLio.Commands.DelegateCommand<T>(action); }
    }

    internal sealed class Holder112
    {
        internal static EditNoteWindow Create() { return new EditNoteWindow(); }
    }

    internal sealed class StaticHolder0906
    {
        internal static void Assign(EditNoteWindow window, WpDocumentValue value) { window.WpDocumentValue = value; }
    }

    internal sealed class StaticHolder0497
    {
        internal static WpDocumentValue Resolve(Note note) { return note.WpDocumentValue; }
    }

    internal sealed class Holder1402
    {
        internal static void SetEventAggregator(EditNoteWindow window, IEventAggregator eventAggregator) { window.EventAggregator = eventAggregator; }
    }

    internal sealed class EventHub
    {
        internal static double GetHeight(ref Size size) { return size.Height; }
    }

    internal sealed class TitleBinder
    {
        internal static void SetHeight(Window window, double height) { window.Height = height; }
    }

    internal sealed class ObjectListFactory
    {
        internal static List<object> Create() { return new List<object>(); }
    }

    internal sealed class TopicCatalog
    {
        internal static void SetDocument(DocumentNodeViewModel node, WpDocument document) { node.WpDocument = document; }
    }

    internal sealed class SharedHolder1193
    {
        internal static void SetCaption(DocumentNodeViewModel node, string caption) { node.Title = caption; }
    }

    internal sealed class InstanceHolder1318
    {
        internal static string GetCaption(WpDocument document) { return document.UserdefinedNameOrDefault; }
    }

    internal sealed class BadgeMapper
    {
        internal static void Add(ObservableCollection<object> collection, object item) { collection.Add(item); }
    }

    internal sealed class SharedHolder030
    {
        internal static Guid GetGuid(WpDocumentValue value) { return value.WpDocumentId; }
    }

    internal sealed class InstanceHolder11118
    {
        internal static int Count(List<object> items) { return items.Count; }
    }

    internal sealed class ComponentHolder11
    {
        internal static void SetHasChildren(DocumentNodeViewModel node, bool hasChildren) { node.HasChildren = hasChildren; }
    }
}
