/*
 * Holds one TabItem in a static field visible across the assembly; it is null until some code
 * assigns it.
 */
using System.Windows.Controls;

namespace Holders {
    internal sealed class ActiveTabHolder {
        internal static TabItem ActiveTab;
    }
}
