// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using GarlaLio.Interface.Constants;
using Newtonsoft.Json.Linq;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary>Small helpers the statement view models call on values.</summary>
    public static class ReportEngineExtensions
    {
        /// <summary>Positions left out of the micro-entity (MicroBilG) scheme.</summary>
        public static bool IsNotInMicroBilGSchema(this Guid? defaultDocumentId) => WpDefaultDocumentGuid.IsMicroBilGFiltered(defaultDocumentId);

        public static Guid AsGuid(this Guid? id) => id ?? Guid.Empty;

        public static bool IsValid(this object value) => value != null;

        public static double ToDouble(this decimal value) => (double)value;

        /// <summary>The value stored under the key in a JSON object text, or null.</summary>
        public static object GetKeyValueOfJsonValue(this string json, string key)
        {
            if (string.IsNullOrWhiteSpace(json) || key == null)
            {
                return null;
            }

            var token = JObject.Parse(json)[key] as JValue;
            return token?.Value;
        }
    }
}
