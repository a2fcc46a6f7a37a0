/*
 * Reads typed column values from a SqlDataReader by name, turning DBNull into a default.
 */
using System;
using System.Data.SqlClient;

namespace GarlaLio.Extensions
{
    public static class SqlReaderExtension
    {
        public static T Parse<T>(this SqlDataReader dataReader, string key)
        {
            var value = default(T);
            var obj = dataReader[key];
            if (obj != DBNull.Value)
                value = (T) dataReader[key];
            return value;
        }

        public static T TryParse<T>(this SqlDataReader dataReader, params string[] keys)
            => TryParseDefault(dataReader, default(T), keys);

        public static T TryParseDefault<T>(this SqlDataReader dataReader, T defaultValue, params string[] keys)
        {
            var value = defaultValue;
            
            // Keys are tried in order and the first non-null value wins. A missing column or a
            // wrong type moves on to the next key: keys A and B, with A absent and B holding 5,
            // return 5.
            for (int i = 0; i < keys.Length; i++)
            {
                try
                {
                    var key = keys[i];
                    var obj = dataReader[key];
                    if (obj != DBNull.Value)
                    {
                        value = (T) dataReader[key];
                        break;
                    }
                }
                catch (Exception)
                {
                    // ignore
                }
            }

            return value;
        }
    }
}
