/*
 * Holds a parent document entry's values, fixed by the constructor, plus a target WpDocument that
 * callers can attach later.
 */
using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer.Structures
{
    public class LegacyDocumentParentInfo
    {
        public LegacyDocumentParentInfo(Guid? id,
                                        Guid defaultDocumentId,
                                        string name,
                                        bool isUserDefined,
                                        int position)
        {
            Id = id;
            DefaultDocumentId = defaultDocumentId;
            Name = name;
            IsUserDefined = isUserDefined;
            Position = position;
        }

        /// <summary>
        /// Nullable, unlike DefaultDocumentId, so an entry can be built without an id of its own.
        /// </summary>
        public Guid? Id { get; private set; }

        public Guid DefaultDocumentId { get; private set; }

        public string Name { get; private set; }

        public bool IsUserDefined { get; private set; }

        public int Position { get; private set; }

        /// <summary>
        /// The only publicly settable property; it stays null until a caller assigns it.
        /// </summary>
        public WpDocument TargetWpDoc { get; set; }
    }
}
