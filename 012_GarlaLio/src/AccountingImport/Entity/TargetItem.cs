/*
 * Wraps an optional WpDocument so that an import target exposes id, name, description, position
 * and default document through one shape. When WpDocument is set, each property reads from it and
 * the setters write into it. Without a document the item falls back to a private id, empty strings
 * and position 0, and the name, description and position setters do nothing. The id can be
 * assigned only while no document is attached.
 */
using System;
using GarlaLio.Models;

namespace GarlaLio.AccountingImport.Entity
{
    public class TargetItem
    {
        public System.Guid Id
        {
            get {
                if (WpDocument != null)
                    return WpDocument.Id;
                else
                    return _id;
            }
            set
            {
                // Once a document is attached its id is the one returned, so assignment throws
                // instead of letting _id drift from WpDocument.Id.
                if (WpDocument != null)
                    throw new Exception("Not allowed to change id of WpDocument!");
                _id = value;
            }
        }

        public System.Guid? ParentId { get; set; }

        public string Name
        {
            get
            {
                if (WpDocument != null)
                    return WpDocument.LegalFormSpecificNameOrDefault;
                else
                    return "";
            }
            set
            {
                if (WpDocument != null)
                    WpDocument.Name = value;
            }
        }

        public string Description
        {
            get
            {
                if (WpDocument != null)
                    return WpDocument.Name;
                else
                    return "";
            }
            set
            {
                if (WpDocument != null)
                    WpDocument.Name = value;
            }
        }

        public int Position
        {
            get {
                    // A document without a position yields -1, while a missing document yields 0,
                    // so callers can tell the two cases apart.
                    if (WpDocument != null)
                        return WpDocument.Position ?? -1;
                    else
                        return 0;
            }
            set
            {
                if (WpDocument != null)
                    WpDocument.Position = value;
            }
        }

        public WpDefaultDocument WpDefaultDocument
        {
            get
            {
                if (WpDocument != null && WpDocument.WpDefaultDocument!= null)
                    return WpDocument.WpDefaultDocument;
                else
                    return null;
            }
        }

        private Guid _id = Guid.Empty;
        public WpDocument WpDocument { get; set; }


    }
}
