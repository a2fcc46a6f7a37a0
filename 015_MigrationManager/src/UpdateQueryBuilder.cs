/*
 * Builds a T-SQL UPDATE statement as a string from column/expression pairs. Create takes the
 * target table and the SET pairs, then Table, JoinTable and Where can be chained in any order, and
 * Build puts them together. Joins only appear in the result once Table has been called.
 */
using System.Collections.Generic;
using System.Linq;

namespace MigrationManager
{
    /// <summary>
    /// A column and the SQL expression it is set to.
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// Builds a T-SQL UPDATE ... SET ... FROM ... JOIN ... WHERE statement. With Table the target
    /// is that table's alias, so the SET values can read the joined rows.
    /// </summary>
    public class UpdateQueryBuilder
    {
        private readonly string table;
        private readonly Parameter[] parameters;
        private string from;
        private string alias;
        private readonly List<string> joins = new List<string>();
        private string where;

        private UpdateQueryBuilder(string table, Parameter[] parameters)
        {
            this.table = table;
            this.parameters = parameters;
        }

        public static UpdateQueryBuilder Create(string table, Parameter[] parameters)
        {
            return new UpdateQueryBuilder(table, parameters);
        }

        public UpdateQueryBuilder Table(string name, string tableAlias)
        {
            from = name + " AS " + tableAlias;
            alias = tableAlias;
            return this;
        }

        public UpdateQueryBuilder JoinTable(string name, string tableAlias, string condition)
        {
            joins.Add(" INNER JOIN " + name + " AS " + tableAlias + " ON " + condition);
            return this;
        }

        /// <summary>
        /// Calling Where again replaces the earlier condition instead of combining the two.
        /// </summary>
        public UpdateQueryBuilder Where(string condition)
        {
            where = condition;
            return this;
        }

        public string Build()
        {
            // Create("A", {Parameter("X", "b.Y")}).Table("A", "a").JoinTable("B", "b", "b.Id =
            // a.BId").Where("a.Id = 1") builds "UPDATE a SET X = b.Y FROM A AS a INNER JOIN B AS b
            // ON b.Id = a.BId WHERE a.Id = 1".
            string sql = "UPDATE " + (alias ?? table) + " SET " + string.Join(", ", parameters.Select(p => p.Name + " = " + p.Value));
            if (from != null)
            {
                // Joins are written only after FROM, so without Table they are dropped silently.
                sql += " FROM " + from + string.Concat(joins);
            }
            if (where != null)
            {
                sql += " WHERE " + where;
            }
            return sql;
        }
    }
}
