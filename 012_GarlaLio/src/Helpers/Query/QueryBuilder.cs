/*
 * Builds SQL text for SELECT, INSERT, UPDATE and DELETE by joining a table name, the keys of a
 * ColumnValues collection and the text of its values, and runs it on one SqlConnection that the
 * instance holds and disposes. Every command comes from CreateCommand, which opens the connection
 * on first use, so callers never open it themselves. Reads go through InternalExecuteSelect, which
 * walks the reader and hands each column value to a setter supplied by the caller, so one loop
 * fills dictionaries, typed objects or object arrays. When an insert or update value reports
 * IsNull, the statement is instead run once per source row with parameters, fed by a preceding
 * select.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using log4net;
using GarlaLio.Extensions;

namespace GarlaLio.Helpers.Query
{
    public class QueryBuilder : IDisposable
    {
        /// <summary>
        /// Shared by every command this instance creates and released by Dispose.
        /// </summary>
        protected SqlConnection _conn;

        public QueryBuilder(SqlConnection conn)
        {
            _conn = conn;
        }

        public QueryBuilder(string connectionString)
        {
            _conn = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Takes its connection string from WpSingleton.Instance.
        /// </summary>
        public QueryBuilder() : this(WpSingleton.Instance.BuildCurrentConnectionString())
        {
        }

        private static readonly ILog _log = LogManager.GetLogger(typeof(QueryBuilder));

        public virtual SqlCommand CreateCommand()
        {
            // Opens only when the state is not Open, so the first call opens the connection and
            // later calls reuse it.
            if (_conn.State != System.Data.ConnectionState.Open)
            {
                _conn.Open();
            }
            return _conn.CreateCommand();
        }

        public void Dispose()
        {
            if (_conn != null)
            {
                // A failure while disposing is logged rather than thrown, so Dispose does not pass
                // on an exception from the connection.
                try
                {
                    _conn.Dispose();
                }
                catch (Exception e)
                {
                    _log.Error("Cannot dispose _conn", e);
                }
            }
        }

        public List<Dictionary<string, object>> ExecuteSelectToDict(string table, ColumnValues values, string where)
        {
            var columns = values.Keys.ToArray();
            // Each entry becomes "value as key": the value text is the selected expression and the
            // key its alias, so key Name with value text u.FullName yields "u.FullName as Name".
            var sColumns = string.Join(", ", values.Select(x => $"{x.Value} as {x.Key}").ToArray());
            var query = string.Format("SELECT {0} FROM {1} {2}", sColumns, table, where);
            var command = CreateCommand();
            command.CommandText = query;
            // Stores each read value in the row dictionary under its column key.
            return InternalExecuteSelect(command, values, (obj, newVal, item, key) => obj[key] = newVal, () => new Dictionary<string, object>());
        }

        public List<T> ExecuteSelect<T>(string table, ColumnValues values, string where) 
        {
            var columns = values.Keys.ToArray();
            // Only public properties whose name matches a column key are mapped; a key with no
            // such property makes mapper[key] throw KeyNotFoundException when the first row is
            // read.
            var mapper = typeof(T).GetProperties().Where(x => columns.Contains(x.Name)).ToDictionary(x => x.Name, x => x);
            var cols = string.Join(", ", values.Select(x => $"{x.Value} as {x.Key}").ToArray());
            var query = "SELECT " + cols + " FROM " + table + " " + where;
            var command = CreateCommand();
            command.CommandText = query;
            // Activator.CreateInstance<T> requires T to have a parameterless constructor.
            return InternalExecuteSelect(command, values, (obj, newVal, item, key) => mapper[key].SetValue(obj, newVal, null), () => Activator.CreateInstance<T>());
        }

        /// <summary>
        /// The query is used as given; values only says which columns to read and in what order.
        /// </summary>
        public List<T> ExecuteSelect<T>(string query, ColumnValues values)
        {
            var command = CreateCommand();
            command.CommandText = query;
            var columns = values.Keys.ToArray();
            var mapper = typeof(T).GetProperties().Where(x => columns.Contains(x.Name)).ToDictionary(x => x.Name, x => x);
            return InternalExecuteSelect(command, values, (obj, newVal, item, key) => mapper[key].SetValue(obj, newVal, null), () => Activator.CreateInstance<T>());
        }


        public void ExecuteInsert(string table, ColumnValues values)
        {
            ExecuteInsert(table, values, string.Empty);
        }

        public void ExecuteInsert(string table, ColumnValues values, string where)
        {
            var cols = string.Join(", ", values.Keys.ToArray());
            // Each value is written into the SQL as its ToString text.
            var iCols = string.Join(", ", values.Values.Select(x => x.ToString()).ToArray());
            var command = CreateCommand();
            command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES({2})", table, cols, iCols);
            if (!string.IsNullOrEmpty(where))
            {
                // With a where text the VALUES form is replaced by INSERT ... SELECT, so one row
                // is inserted for each row that SELECT yields, and none if it yields none.
                command.CommandText = string.Format("INSERT INTO {0} ({1}) SELECT {2} {3}", table, cols, iCols, where);
            }
            command.ExecuteNonQuery();
        }

        public void ExecuteInsert(string table, ColumnValues values, string fromTable, ColumnValues where)
        {
            var sqlWhere = where.ToWhereCondition();
            ExecuteInsert(table, values, fromTable, sqlWhere);

        }

        public void ExecuteInsert(string table, ColumnValues values, string fromTable, string where)
        {
            var cols = string.Join(", ", values.Keys.ToArray());
            var iCols = string.Join(", ", values.Values.Select(x => x.ToString()).ToArray());
            // A single IsNull value switches the whole insert to the parameter path below.
            var exists = values.Values.Any(x => (x as DbValue)?.IsNull == true);

            if (exists)
            {
                // Placeholders are named @key, matching the parameters built in
                // ExecuteNonQueryWithParameters.
                var selectCols = string.Join(", ", values.Keys.Select(x => $"@{x}").ToArray());
                var query = string.Format("INSERT INTO {0} ({1}) VALUES({2})", table, cols, selectCols);
                // The select returns the value expressions from fromTable in key order, which is
                // the order the parameters are filled in.
                var selectQuery = string.Format("SELECT {0} FROM {1} {2}", iCols, fromTable, where);

                ExecuteNonQueryWithParameters(selectQuery, query, values);
                return;
            }


            var command = CreateCommand();

            // Without null values a single INSERT ... SELECT copies all matching rows in one
            // statement.
            command.CommandText = string.Format("INSERT INTO {0} ({1}) SELECT {2} FROM {3} {4}", table, cols, iCols, fromTable, where);

            var r = command.ExecuteNonQuery();
        }


        /// <summary>
        /// Turns both condition collections into SQL text and updates without a join.
        /// </summary>
        public void ExecuteUpdate(string table, ColumnValues values, string fromTable, ColumnValues whereSelect,
            ColumnValues whereUpdate)
        {
            var sqlWhereSelect = whereSelect.ToWhereCondition();
            var sqlWhereUpdate = whereUpdate.ToWhereCondition();

            ExecuteUpdate(table, values, fromTable, sqlWhereSelect, sqlWhereUpdate, string.Empty);
        }

        private void ExecuteUpdate(string table, ColumnValues values, string fromTable, string whereSelect,
            string whereUpdate, string fromJoin)
        {
            if (values.Values.Any(x => (x as DbValue)?.IsNull == true))
            {                
                // Parameter path: each column is set from @key, and the select below supplies
                // those values row by row.
                var cols = string.Join(", ", values.Select(x => $"[{x.Key}] = @{x.Key}").ToArray());
                var updateQuery = string.Format("UPDATE {0} SET {1} {2}", table, cols, whereUpdate);                
                var iCols = string.Join(", ", values.Values.Select(x => x.ToSql("@")).ToArray());
                var selectQuery = string.Format("SELECT {0} FROM {1} {2}", iCols, fromTable, whereSelect);

                ExecuteNonQueryWithParameters(selectQuery, updateQuery, values);

                return;                
            }

            var sets = string.Join(", ", values.Select(x => $"[{x.Key}] = {x.Value.ToSql("@")}").ToArray());

            // Merges the conditions: when both are present they are joined with AND, when only one
            // is present it is used alone, and when neither is present the update has no
            // condition.
            var fWhere = whereSelect;
            if (!string.IsNullOrEmpty(fWhere))
            {
                if (!string.IsNullOrEmpty(whereUpdate))
                {
                    fWhere += " AND " + whereUpdate;
                }
            }
            else
            {
                fWhere = whereUpdate;
            }

            var command = CreateCommand();
            // Four shapes are chosen by whether a join text and a merged condition exist; this
            // overload's public caller always passes an empty join.
            if (!string.IsNullOrEmpty(fromJoin))
            {
                if (!string.IsNullOrEmpty(fWhere))
                {
                    command.CommandText = string.Format(@"UPDATE {0} {1} FROM {2} {3} FROM {0} {2} WITH (NOLOCK) {4}",
                        table, sets, fromTable, fromJoin, fWhere);
                }
                else
                {
                    command.CommandText = string.Format(@"UPDATE {0} {1} FROM {2} {3}",
                        table, sets, fromTable, fromJoin);
                }
            }
            else if (!string.IsNullOrEmpty(fWhere))
            {
                // Without a join the target table is listed in the FROM clause next to fromTable,
                // so the condition can refer to both.
                command.CommandText = string.Format(@"UPDATE {0} SET {1} FROM {0} {2} WITH (NOLOCK) {3}", table, sets, fromTable, fWhere);
            }
            else
            {
                command.CommandText = string.Format(@"UPDATE {0} SET {1} FROM {0} {2}", table, sets, fromTable);
            }
            var r = command.ExecuteNonQuery();            
        }

        /// <summary>
        /// First selects values based on a select query and retusn them then
        /// inserts them using an insert query
        /// </summary>
        /// <param name="selectQuery"></param>
        /// <param name="insertQuery"></param>
        /// <param name="values"></param>
        private void ExecuteNonQueryWithParameters(string selectQuery, string insertQuery, ColumnValues values)
        {
            // Keys are enumerated in the same order as the select's columns, so position pi in a
            // row matches parameter @cols[pi].
            var cols = values.Select(x => x.Key).ToArray();

            // selCmd carries the write statement (insert or update) and cmd the select that feeds
            // it.
            var selCmd = CreateCommand();
            selCmd.CommandText = insertQuery;

            var cmd = CreateCommand();
            cmd.CommandText = selectQuery;

            // Each row is read into an object array of values.Count slots, with every value stored
            // at its column position; the full list is read and the reader disposed before any
            // write runs on the same connection.
            var rows = InternalExecuteSelect(cmd, values, (obj, newVal, item, key) =>
            {
                obj[item] = newVal;
            }, () => new object[values.Count]);

            foreach (var row in rows)
            {
                // Parameters are cleared per row so each execution carries only the current row's
                // values.
                selCmd.Parameters.Clear();
                for (var pi = 0; pi < cols.Length; pi++)
                {
                    // A null parameter value is not sent as SQL NULL, so null is replaced with
                    // DBNull.Value.
                    var val = row[pi] == null ? DBNull.Value : row[pi];
                    selCmd.Parameters.Add(new SqlParameter("@" + cols[pi], val));
                }
                selCmd.ExecuteNonQuery();
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            // Returns the number of rows affected as reported by ExecuteNonQuery.
            int result = 0;
            var command = CreateCommand();
            command.CommandText = sql;

            result = command.ExecuteNonQuery();

            return result;
        }

        /// <summary>
        /// Reads every row of the command, creating each result with construct and passing each
        /// column's value, its position and its key to action; the caller decides whether position
        /// or key is used.
        /// </summary>
        private List<T> InternalExecuteSelect<T>(SqlCommand command, ColumnValues values, Action<T, object, int, string> action, Func<T> construct)
        {
            var columns = values.Keys.ToArray();
            var results = new List<T>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = construct();                        

                    var i = 0;
                    foreach (var column in columns)
                    {
                        var vv = values[column];
                        // Starts as DBNull.Value, which the branches below always replace or
                        // abandon by throwing.
                        object value = DBNull.Value;
                        if ((vv as DbValue) != null)
                        {
                            var val = vv as DbValue;
                            // A column-backed value passes its text to the reader's TryParse
                            // extension and then through its own Convert; otherwise its fixed
                            // Value is used without reading the row.
                            if (val.ReadFromColumn)
                            {
                                value = reader.TryParse<object>(new[] { vv.ToString() });
                                value = val.Convert(value);
                            }
                            else
                            {
                                value = val.Value;
                            }
                        }
                        else if ((vv as VarValue) != null)
                        {
                            // A VarValue contributes its inner object without touching the reader.
                            value = (vv as VarValue).GetInnerObject();
                        }
                        else
                        {
                            // Any other value type, including a null entry, throws and aborts the
                            // whole select.
                            throw new Exception($"Missing out2 value or out type or not supported in vals {(vv?.GetType().ToString() ?? string.Empty)}");
                        }

                        action(row, value, i, column);
                        // Advances the position in step with the key order, which the array setter
                        // relies on.
                        i += 1;
                    }
                    results.Add(row);
                }
            }
            return results;
        }

        public void ExecuteDelete(string table, ColumnValues whereDelete)
        {
            // The condition collection is turned into SQL text before the string overload runs it.
            var where = whereDelete.ToWhereCondition();
            ExecuteDelete(table, where);
        }

        public void ExecuteDelete(string table, string where)
        {
            var command = CreateCommand();
            // An empty where text makes this delete every row in the table.
            command.CommandText = string.Format("DELETE FROM {0} {1}", table, where);
            var r = command.ExecuteNonQuery();
        }
    }
}
