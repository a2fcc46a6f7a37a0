/*
 * Adds a non-nullable Int32 Mapping column to WpDocuments and WpDefaultDocuments, then assigns
 * mapping values per default document: ten Guids get 1, six get 2 and one gets 3. Each assignment
 * is a separate SQL statement built by DefaultConfigHelpers.GetSQLChangeMappingOfDocuments and
 * executed on its own.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120307140553")]
    [Description("CreateMappingColumns")]
    public class CreateMappingColumns : Migration
    {
        public override void Up()
        {
            // Both columns have to exist before the update statements below run, which is why the
            // AddColumn calls come first.
            AddColumn("WpDocuments", null, "Mapping", ModelDataType.Int32, false);
            AddColumn("WpDefaultDocuments", null, "Mapping", ModelDataType.Int32, false);

            // Default documents not listed in these calls keep the value the new non-nullable
            // column was created with.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("BD1725D9-241F-439B-AC3B-774FF9D7D75D"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("EBA248E7-4F6B-44C2-81A2-764286270067"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("4CD30B2F-2669-4A1E-BDE2-36DD6B9AE25A"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("8C5C8054-8B87-441F-9D8C-A8FA0982249D"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("D70F4700-D1A8-4567-A58C-E8327AADD7D8"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("E503B1F1-C2A8-4002-9996-8B547D482F8E"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("A1628FA4-0157-4176-9917-14567D643577"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("54114B58-DDA8-4EAA-A749-4150A2867E6B"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("B67C2752-8716-4C75-8651-7C74C841F77E"), 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("E7D02E79-7793-47B4-9CEF-A3E60D527584"), 1));

            // The statements run in sequence, so a Guid listed twice would end with the value from
            // its later call. No Guid is repeated here.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E"), 2));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("57C54A1D-A95B-446A-AC9E-4CEE69F3C732"), 2));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("F8F39230-23B4-48F1-AE36-610956CBEBB9"), 2));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("8115DC49-E57D-40ED-A6E7-2EED47523280"), 2));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("FD5EAFD1-1E1B-44DF-B21D-6B26A39470B8"), 2));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("4EF9AEA9-A376-4201-9B7B-843FE374B842"), 2));

            // Only this Guid gets mapping 3. Values 4, 5 and 6 are later passed by
            // BuchungsDatenCreateMockWpDefaultDocumentsAndUpdateUmbuchungsListe for its Debitoren,
            // Kreditoren and Nicht Zugewiesen entries.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLChangeMappingOfDocuments(new Guid("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A"), 3));
        }

        public override void Down()
        {

        }
    }
}
