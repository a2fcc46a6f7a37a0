/*
 * Shares one static, nullable sequence of WpDocument entities across the assembly; it stays null
 * until some code assigns it.
 */
using global::System;
using global::System.Collections.Generic;
using global::GarlaLio.Models.Entities;

namespace Holders;
internal sealed class DocumentQueueHolder
{
    internal static IEnumerable<WpDocument>? PendingDocuments;
}
