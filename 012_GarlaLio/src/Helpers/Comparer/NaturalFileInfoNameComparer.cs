/*
 * Orders FileInfo objects by their Name only, handing both names to StrCmpLogicalW; the shared
 * Default instance is stateless.
 */
using System.Collections.Generic;
using System.IO;
using Holders;

namespace GarlaLio.Helpers.Comparer {
    public sealed class NaturalFileInfoNameComparer : IComparer<FileInfo> {
        public static readonly NaturalFileInfoNameComparer Default = new NaturalFileInfoNameComparer();
        public int Compare(FileInfo x, FileInfo y) {
            // Directory parts of the path are ignored, so equal names in different folders compare
            // as equal.
            return ShlwapiNative.StrCmpLogicalW(x.Name, y.Name);
        }
    }
}
