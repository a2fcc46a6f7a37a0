using System;
using System.Collections.Generic;
using GarlaLio.Documents;
using GarlaLio.MVVM.Trees;

namespace Holders
{
    internal sealed class WpDocumentCast
    {
        /// <summary>
        /// "as" cast: a value of another type, or null, gives null without an exception.
        /// </summary>
        internal static GarlaLio.Models.Entities.WpDocument AsWpDocument(object value) { return value as GarlaLio.Models.Entities.WpDocument; }
    }

    internal sealed class WpDocumentCastHelper
    {
        /// <summary>
        /// Direct cast: another type throws InvalidCastException, while null passes through as
        /// null.
        /// </summary>
        internal static GarlaLio.Models.Entities.WpDocument CastToWpDocument(object value) { return (GarlaLio.Models.Entities.WpDocument)value; }
    }

    internal sealed class MandantAsCast
    {
        internal static GarlaLio.Models.Entities.Mandant TryCastToMandant(object value) { return value as GarlaLio.Models.Entities.Mandant; }
    }

    internal sealed class JahresabschlussCast
    {
        internal static GarlaLio.Models.Entities.Jahresabschluss TryCastToJahresabschluss(object value) { return value as GarlaLio.Models.Entities.Jahresabschluss; }
    }

    internal sealed class MandantListCast
    {
        /// <summary>
        /// Only a List&lt;Mandant&gt; or a subclass matches. Other collections of Mandant give
        /// null.
        /// </summary>
        internal static List<GarlaLio.Models.Entities.Mandant> AsMandantList(object value) { return value as List<GarlaLio.Models.Entities.Mandant>; }
    }

    internal sealed class DocumentVersionTypeHandle
    {
        /// <summary>
        /// Returns the handle, not the Type; Type.GetTypeFromHandle turns it back.
        /// </summary>
        internal static RuntimeTypeHandle TypeHandleOfDocumentVersion() { return typeof(GarlaLio.Models.Entities.DocumentVersion).TypeHandle; }
    }
}
