/*
 * Keeps a static, nullable reference to an UmbuchungslistePage, which is null until some code
 * assigns it.
 */
using global::GarlaLio.Documents.Umbuchungsliste.View;

namespace Holders;
internal sealed class UmbuchungslisteHolder
{
    internal static global::GarlaLio.Documents.Umbuchungsliste.View.UmbuchungslistePage? ActivePage;
}
