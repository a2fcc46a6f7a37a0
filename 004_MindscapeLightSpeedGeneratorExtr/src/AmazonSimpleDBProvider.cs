/*
 * Presents Amazon SimpleDB domains as tables and infers their columns by sampling up to five items
 * per domain with a consistent read. The generic base calls GetTableNames, then GetColumns for
 * each table, then GetForeignKeys. Every table reports a synthetic primary key "Id" first, then
 * each distinct attribute name in the order it is first seen. No foreign keys are reported, and
 * every column type translates to String.
 */
using System;
using System.Collections.Generic;
using Amazon.SimpleDB.Model;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    [CLSCompliant(false)]
    public class AmazonSimpleDBProvider : Provider<Amazon.SimpleDB.AmazonSimpleDB>
    {
        private string _connectionString;

        #region Connection management

        /// <summary>
        /// Each open builds a new service client from the current ConnectionString; since
        /// CloseConnection does nothing, nothing is released when extraction finishes.
        /// </summary>
        protected override Amazon.SimpleDB.AmazonSimpleDB OpenConnectionCore()
        {
            return AmazonSimpleDBConnectionFactory.CreateService(this.ConnectionString);
        }

        protected override void CloseConnection(Amazon.SimpleDB.AmazonSimpleDB connection)
        {
            // do nothing
        }

        protected override IEnumerable<TableName> GetTableNames(Amazon.SimpleDB.AmazonSimpleDB connection)
        {
            ListDomainsRequest request = new ListDomainsRequest();
            ListDomainsResponse response = connection.ListDomains(request);

            foreach (string domainName in response.ListDomainsResult.DomainName)
            {
                // The owner is null, so the base class's IsInDefaultSchema treats every domain as
                // being in the default schema and adds no Schema attribute.
                yield return new TableName(domainName, null);
            }
        }

        protected override IEnumerable<ColumnInfo> GetColumns(Amazon.SimpleDB.AmazonSimpleDB connection, TableName tableName)
        {
            List<string> columns = new List<string>();

            SelectRequest request = new SelectRequest();
            // Columns are inferred only from attributes present on the sampled items. The domain
            // name is quoted in backticks, with embedded backticks doubled by EscapeName.
            request.SelectExpression = "SELECT * FROM `" + EscapeName(tableName.Name) + "` LIMIT 5";
            request.ConsistentRead = true;

            SelectResponse response = connection.Select(request);

            // Always start with Id
            yield return new ColumnInfo { ColumnName = "Id", IsPrimaryKeyColumn = true };

            foreach (Item item in response.SelectResult.Item)
            {
                foreach (Amazon.SimpleDB.Model.Attribute attribute in item.Attribute)
                {
                    // Deduplicates across items. For example, sampled items {a, b} and {b, c}
                    // yield Id, a, b, c.
                    if (columns.Contains(attribute.Name))
                    {
                        continue;
                    }
                    
                    yield return new ColumnInfo { ColumnName = attribute.Name };
                    
                    columns.Add(attribute.Name);
                }
            }
        }

        private static string EscapeName(string name)
        {
            // Doubling is the escape for a backtick inside a quoted name: "my`domain" becomes
            // "my``domain". A null name stays null.
            return name == null ? null : name.Replace("`", "``");
        }

        #endregion

        #region Extracting entire schema

        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(Amazon.SimpleDB.AmazonSimpleDB connection)
        {
            yield break;
        }

        #endregion

        public override string Name { get { return "AmazonSimpleDB"; } }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public override System.Collections.Generic.ICollection<string> Databases { get { return new[] { "Amazon SimpleDB" }; } }

        public override string DefaultDatabase { get { return "Amazon SimpleDB"; } }

        public override bool CanRenameTable { get { throw new NotSupportedException(); } }

        public override bool CanRenameColumn { get { throw new NotSupportedException(); } }

        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            // Every SimpleDB attribute becomes a String field, whatever the sampled values look
            // like.
            return ModelDataType.String;
        }
    }
}
