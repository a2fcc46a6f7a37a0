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
    /// Logger of the class the calling method belongs to.
    /// </summary>
    internal sealed class Slot114
    {
        internal static MethodBase Invoke() { return MethodBase.GetCurrentMethod(); }
        internal static MethodBase Call() { return MethodBase.GetCurrentMethod(); }
    }

    internal sealed class InstanceHolder0620
    {
        internal static Type Call(MemberInfo member) { return member.DeclaringType; }
        internal static Type Invoke(MemberInfo member) { return member.DeclaringType; }
    }

    internal sealed class ColorPalette2
    {
        internal static ILog Invoke(Type type) { return LogManager.GetLogger(type); }
        internal static ILog Call(Type type) { return LogManager.GetLogger(type); }
    }

    internal sealed class StringArrayFactory
    {
        internal static string[] NewStringArray(int length) { return new string[length]; }
    }

    /// <summary>
    /// Id remapping of restored table rows.
    /// </summary>
    internal sealed class InstanceHolder08812
    {
        internal static InvalidOperationException Invoke(string message) { return new InvalidOperationException(message); }
    }

    internal sealed class InstanceHolder11918
    {
        internal static ArgumentException Invoke(string message) { return new ArgumentException(message); }
    }

    internal sealed class Keystone2
    {
        internal static object[] Call(DataRow row) { return row.ItemArray; }
    }

    internal sealed class StreamPool
    {
        internal static bool Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary.ContainsKey(key); }
    }

    internal sealed class InstanceHolder0176
    {
        internal static TValue Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary[key]; }
    }

    internal sealed class SharedHolder109
    {
        internal static void Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value) { dictionary.Add(key, value); }
    }

    internal sealed class SingletonHolder22
    {
        internal static int Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary) { return dictionary.Count; }
    }

    internal sealed class InstanceHolder914
    {
        internal static TKey Invoke<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) { return pair.Key; }
    }

    internal sealed class SharedHolder127
    {
        internal static TValue Invoke<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) { return pair.Value; }
    }

    internal sealed class ImportQueue2
    {
        internal static DataTable Call(DataRow row) { return row.Table; }
    }

    internal sealed class ServiceHolder080
    {
        internal static DataColumnCollection Call(DataTable table) { return table.Columns; }
    }

    internal sealed class Holder0084
    {
        internal static DataRowCollection Call(DataTable table) { return table.Rows; }
    }

    internal sealed class Counts
    {
        internal static int Call(DataColumnCollection columns) { return columns.Count; }
    }

    internal sealed partial class InstanceHolder13812
    {
        internal static DataColumn Call(DataColumnCollection columns, int index) { return columns[index]; }
    }

    internal sealed class ProtectedHolder53
    {
        internal static Type Call(DataColumn column) { return column.DataType; }
    }

    internal sealed class InstanceHolder0208
    {
        internal static string Call(DataColumn column) { return column.ColumnName; }
    }

    internal sealed class RowValues
    {
        internal static object Call(DataRow row, int columnIndex) { return row[columnIndex]; }
    }

    internal sealed class Holder040
    {
        internal static void Call(DataRow row, int columnIndex, object value) { row[columnIndex] = value; }
    }

    /// <summary>
    /// The value as a Guid, or null for DBNull and other types.
    /// </summary>
    internal sealed class Fetches
    {
        internal static Guid? Get(object value) { return value as Guid?; }
    }

    internal sealed class GuidHandle
    {
        internal static RuntimeTypeHandle GetGuidHandle() { return typeof(Guid).TypeHandle; }
    }

    /// <summary>
    /// Type identity (the Type == operator).
    /// </summary>
    internal sealed partial class InstanceHolder07810
    {
        internal static bool Invoke(Type left, Type right) { return left == right; }
    }

    internal sealed class Holder72
    {
        internal static Type Invoke(object value) { return value.GetType(); }
        internal static Type GetDocument(object value) { return value.GetType(); }
        internal static Type GetPageInfo(object value) { return value.GetType(); }
    }

    /// <summary>
    /// Span dictionary and base-style parts of a report row's cell style.
    /// </summary>
    internal sealed class ServiceHolder031
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary.ContainsKey(key); }
    }

    internal sealed class InstanceHolder0695
    {
        internal static TValue Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary[key]; }
    }

    internal sealed class InstanceHolder0356
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value) { dictionary[key] = value; }
    }

    internal sealed class InstanceHolder0862
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary) { dictionary.Clear(); }
    }

    internal sealed class InstanceHolder986
    {
        internal static BrimeZoCellBorderType Invoke(BrimeZoCellStyle style) { return style.Border; }
    }

    internal sealed class StaticHolder0662
    {
        internal static FontWeight Invoke(BrimeZoCellStyle style) { return style.FontWeight; }
    }

    internal sealed class InstanceHolder0376
    {
        internal static TextWrapping Invoke(BrimeZoCellStyle style) { return style.TextWrapping; }
    }

    internal sealed class StaticHolder0105
    {
        internal static TextAlignment Invoke(BrimeZoCellStyle style) { return style.TextAlignment; }
    }

    internal sealed class CellBrushReader
    {
        internal static Brush Invoke(BrimeZoCellStyle style) { return style.Background; }
    }

    internal sealed class StaticHolder0562
    {
        internal static FontStyle Invoke(BrimeZoCellStyle style) { return style.FontStyle; }
    }

    internal sealed class ProxyRouter
    {
        internal static int Invoke(BrimeZoCellStyle style) { return style.RowSpan; }
    }

    internal sealed class InstanceHolder0973
    {
        internal static Thickness? Invoke(BrimeZoCellStyle style) { return style.Padding; }
    }

    internal sealed class CellStyleFactory
    {
        internal static BrimeZoCellStyle Call(BrimeZoCellBorderType border, TextAlignment textAlignment, TextWrapping textWrapping, FontWeight fontWeight,
            FontStyle fontStyle, bool isEditable, int colSpan, int rowSpan, Thickness? padding, Brush background, Visibility visibility)
        {
            return new BrimeZoCellStyle(border, textAlignment, textWrapping, fontWeight, fontStyle, isEditable, colSpan, rowSpan, padding, background, visibility);
        }
    }

    internal sealed class InstanceHolder715
    {
        internal static ResourceDictionary Invoke(Application application) { return application.Resources; }
    }

    internal sealed class InstanceHolder0382
    {
        internal static object Invoke(ResourceDictionary resources, object key) { return resources[key]; }
    }

    internal sealed class BrushCasts
    {
        internal static Brush CastToBrush(object value) { return (Brush)value; }
    }
}
