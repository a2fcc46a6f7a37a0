using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using log4net;
using MinoTia;

namespace Holders
{
    /// <summary>
    /// The pieces of a class logger. GetCurrentMethod runs here, so the logger built from its
    /// declaring type is named after Slot114, not after the calling class.
    /// </summary>
    internal sealed class Slot114
    {
        /// <summary>
        /// Moving this call into the calling class would name the logger after that class instead.
        /// </summary>
        internal static MethodBase GetCurrentMethod() { return MethodBase.GetCurrentMethod(); }
    }

    internal sealed class DeclaringTypeReader
    {
        internal static Type GetDeclaringType(MemberInfo member) { return member.DeclaringType; }
    }

    internal sealed class TypeLogger
    {
        /// <summary>
        /// log4net names the logger after the type's full name, and the same type gives the same
        /// logger.
        /// </summary>
        internal static ILog GetLogger(Type type) { return LogManager.GetLogger(type); }
    }

    internal sealed class StringArrayFactory
    {
        /// <summary>
        /// All elements start as null.
        /// </summary>
        internal static string[] NewStringArray(int length) { return new string[length]; }
    }

    /// <summary>
    /// Id remapping of restored table rows.
    /// </summary>
    internal sealed class InvalidOperationFactory
    {
        /// <summary>
        /// Only builds the exception; throwing is left to the caller. The same holds for
        /// ArgumentExceptionFactory.
        /// </summary>
        internal static InvalidOperationException Create(string message) { return new InvalidOperationException(message); }
    }

    internal sealed class ArgumentExceptionFactory
    {
        internal static ArgumentException Create(string message) { return new ArgumentException(message); }
    }

    internal sealed class DataRowItems
    {
        internal static object[] GetItemArray(DataRow row) { return row.ItemArray; }
    }

    internal sealed class DictionaryContainsKey
    {
        /// <summary>
        /// Use before DictionaryLookup, whose indexer throws for a missing key.
        /// </summary>
        internal static bool ContainsKey<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary.ContainsKey(key); }
    }

    internal sealed class DictionaryLookup
    {
        /// <summary>
        /// A missing key throws KeyNotFoundException.
        /// </summary>
        internal static TValue GetValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary[key]; }
    }

    internal sealed class DictionaryAdd
    {
        /// <summary>
        /// A duplicate key throws ArgumentException. DictionaryStore overwrites instead.
        /// </summary>
        internal static void Add<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value) { dictionary.Add(key, value); }
    }

    internal sealed class DictionaryCount
    {
        internal static int GetCount<TKey, TValue>(Dictionary<TKey, TValue> dictionary) { return dictionary.Count; }
    }

    internal sealed class PairKey
    {
        /// <summary>
        /// The pair is taken by reference and only read, never changed. PairValue does the same.
        /// </summary>
        internal static TKey GetKey<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) { return pair.Key; }
    }

    internal sealed class PairValue
    {
        internal static TValue GetValue<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) { return pair.Value; }
    }

    internal sealed class DataRowTable
    {
        internal static DataTable GetTable(DataRow row) { return row.Table; }
    }

    internal sealed class DataTableColumns
    {
        internal static DataColumnCollection GetColumns(DataTable table) { return table.Columns; }
    }

    internal sealed class DataTableRows
    {
        internal static DataRowCollection GetRows(DataTable table) { return table.Rows; }
    }

    internal sealed class DataColumnCount
    {
        internal static int GetCount(DataColumnCollection columns) { return columns.Count; }
    }

    internal sealed partial class DataColumnAt
    {
        /// <summary>
        /// The index must lie between 0 and Count - 1; any other index throws.
        /// </summary>
        internal static DataColumn Get(DataColumnCollection columns, int index) { return columns[index]; }
    }

    internal sealed class DataColumnType
    {
        internal static Type GetDataType(DataColumn column) { return column.DataType; }
    }

    internal sealed class DataColumnName
    {
        internal static string GetColumnName(DataColumn column) { return column.ColumnName; }
    }

    internal sealed class DataRowValue
    {
        /// <summary>
        /// An empty cell gives DBNull.Value, not null.
        /// </summary>
        internal static object GetValue(DataRow row, int columnIndex) { return row[columnIndex]; }
    }

    internal sealed class DataRowValueSetter
    {
        /// <summary>
        /// The value must fit the column's DataType, otherwise the set throws.
        /// </summary>
        internal static void SetValue(DataRow row, int columnIndex, object value) { row[columnIndex] = value; }
    }

    /// <summary>
    /// The value as a Guid, or null for DBNull and other types.
    /// </summary>
    internal sealed class NullableGuidCast
    {
        /// <summary>
        /// A boxed Guid gives its value. DBNull, null and strings give null, since nothing is
        /// parsed.
        /// </summary>
        internal static Guid? AsGuid(object value) { return value as Guid?; }
    }

    internal sealed class GuidHandle
    {
        internal static RuntimeTypeHandle GetGuidHandle() { return typeof(Guid).TypeHandle; }
    }

    /// <summary>
    /// Type identity (the Type == operator).
    /// </summary>
    internal sealed partial class TypeEquality
    {
        /// <summary>
        /// Exact type identity: a subclass is never equal to its base type.
        /// </summary>
        internal static bool AreEqual(Type left, Type right) { return left == right; }
    }

    internal sealed class RuntimeTypeReader
    {
        /// <summary>
        /// Throws on null. DBNull gives typeof(DBNull).
        /// </summary>
        internal static Type GetRuntimeType(object value) { return value.GetType(); }
    }

    /// <summary>
    /// Span dictionary and base-style parts of a report row's cell style.
    /// </summary>
    internal sealed class DictionaryStore
    {
        /// <summary>
        /// Adds or overwrites, unlike DictionaryAdd, which throws on a duplicate key.
        /// </summary>
        internal static void SetValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value) { dictionary[key] = value; }
    }

    internal sealed class DictionaryClear
    {
        internal static void Clear<TKey, TValue>(Dictionary<TKey, TValue> dictionary) { dictionary.Clear(); }
    }

    internal sealed class CellStyleBorder
    {
        internal static BrimeZoCellBorderType GetBorder(BrimeZoCellStyle style) { return style.Border; }
    }

    internal sealed class CellStyleFontWeight
    {
        internal static FontWeight GetFontWeight(BrimeZoCellStyle style) { return style.FontWeight; }
    }

    internal sealed class CellStyleTextWrapping
    {
        internal static TextWrapping GetTextWrapping(BrimeZoCellStyle style) { return style.TextWrapping; }
    }

    internal sealed class CellStyleTextAlignment
    {
        internal static TextAlignment GetTextAlignment(BrimeZoCellStyle style) { return style.TextAlignment; }
    }

    internal sealed class CellBrushReader
    {
        internal static Brush GetBackground(BrimeZoCellStyle style) { return style.Background; }
    }

    internal sealed class CellStyleFontStyle
    {
        internal static FontStyle GetFontStyle(BrimeZoCellStyle style) { return style.FontStyle; }
    }

    internal sealed class CellStyleRowSpan
    {
        internal static int GetRowSpan(BrimeZoCellStyle style) { return style.RowSpan; }
    }

    internal sealed class CellStylePadding
    {
        internal static Thickness? GetPadding(BrimeZoCellStyle style) { return style.Padding; }
    }

    internal sealed class CellStyleFactory
    {
        /// <summary>
        /// The arguments are passed in the constructor's order. colSpan and rowSpan are both int,
        /// so swapping them still compiles.
        /// </summary>
        internal static BrimeZoCellStyle Create(BrimeZoCellBorderType border, TextAlignment textAlignment, TextWrapping textWrapping, FontWeight fontWeight,
            FontStyle fontStyle, bool isEditable, int colSpan, int rowSpan, Thickness? padding, Brush background, Visibility visibility)
        {
            return new BrimeZoCellStyle(border, textAlignment, textWrapping, fontWeight, fontStyle, isEditable, colSpan, rowSpan, padding, background, visibility);
        }
    }

    internal sealed class ApplicationResources
    {
        internal static ResourceDictionary GetResources(Application application) { return application.Resources; }
    }

    internal sealed class ResourceLookup
    {
        /// <summary>
        /// The ResourceDictionary indexer gives null for a missing key, and BrushCasts then passes
        /// that null on.
        /// </summary>
        internal static object GetResource(ResourceDictionary resources, object key) { return resources[key]; }
    }

    internal sealed class BrushCasts
    {
        /// <summary>
        /// A resource of another type, such as a Color, throws InvalidCastException, while null
        /// passes as null.
        /// </summary>
        internal static Brush CastToBrush(object value) { return (Brush)value; }
    }
}
