/*
 * Orders strings with StrCmpLogicalW, the Windows shell's logical comparison, exposed through one
 * stateless shared Default instance.
 */
using System.Collections.Generic;
using Holders;

namespace GarlaLio.Helpers.Comparer {
    public sealed class NaturalStringComparer : IComparer<string> {
        public static readonly NaturalStringComparer Default = new NaturalStringComparer();
        public int Compare(string x, string y) {
            return ShlwapiNative.StrCmpLogicalW(x, y);
        }
    }
}
