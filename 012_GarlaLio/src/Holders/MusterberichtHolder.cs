/*
 * Keeps one static MusterberichtJaNeinQT value that any code in the assembly can read or set.
 */
using global::System;
using global::GarlaLio.Documents.Helpers.Freifragen;

namespace Holders;
internal sealed class MusterberichtHolder
{
    internal static MusterberichtJaNeinQT ChoiceOption;
}
