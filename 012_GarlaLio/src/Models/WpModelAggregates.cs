/*
 * A static class of string constants, each value spelled exactly like its constant name, so
 * callers can use these keys without repeating the literals.
 */
namespace GarlaLio.Models
{
    /// <summary>
    ///     This class defines the aggregates of WpModel.
    /// </summary>
    public static class WpModelAggregates
    {
        /// <summary>
        /// As const fields, these values are compiled into any calling assembly, so changing one
        /// also requires rebuilding those callers.
        /// </summary>
        public const string WithDefaultDocument = "WithDefaultDocument";
        public const string WithDefaultFolder = "WithDefaultFolder";
        public const string WithFileContent = "WithFileContent";
        public const string WithSourceAccountingRecords = "WithSourceAccountingRecords";
        public const string WithTargetAccountingRecords = "WithTargetAccountingRecords";
        public const string WithTargets = "WithTargets";
        public const string WithXmlDocument = "WithXmlDocument";
    }
}
