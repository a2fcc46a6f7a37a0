using System;
using System.Globalization;
using System.Linq;

namespace GarlaLio.Helpers.Query
{
    /// <summary>
    /// Formats one value as an SQL literal. Strings and Guids are quoted, bools become 1 or 0, dates
    /// are quoted in ISO form, and anything else goes through its own ToString under the invariant culture.
    /// </summary>
    public class VarValue : IValue
    {
        private readonly object _value;

	    private readonly Type[] _stringValueTypes = new[] { typeof(string), typeof(Guid), typeof(Guid?) };
	    private readonly Type[] _constValueTypes = new[] { typeof(bool), typeof(bool?) };

	    public VarValue(object value)
	    {
		    _value = value;
	    }

	    public override string ToString()
	    {
		    var result = "";
			if (IsNull(_value))
			{
				result = "null";
			}
		    else
		    {
				var valueType = _value.GetType();

				if (_stringValueTypes.Contains(valueType))
				{
					// Single quotes are doubled so the text stays inside the literal, e.g. O'Brien
					// becomes 'O''Brien'.
					result = $"'{_value.ToString().Replace("'", "''")}'";
				}
				else if (_constValueTypes.Contains(valueType))
				{
					// Covers bool and bool?, because a boxed bool? with a value boxes to a plain
					// bool.
					result = Equals(_value, true) ? "1" : "0";
				}
				else if (_value is DateTime dateValue)
				{
					result = $"'{dateValue.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture)}'";
				}
				else
				{
					result = _value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : _value?.ToString() ?? "";
				}
			}

			return result;
	    }

	    public object GetInnerObject()
	    {
		    return _value;
	    }

	    public string ToSql(string table)
        {
            return this.ToString();
        }

		/// <summary>
		/// A boxed Nullable never reaches here as a Nullable type, so in practice only a real null
		/// returns true.
		/// </summary>
		private static bool IsNull(object value)
		{
			if (value == null)
				return true;

			var type = value.GetType();

			if (type.IsGenericType)
				return type.GetGenericTypeDefinition() == typeof(Nullable<>);

			return false;
		}
    }
}
