/*
 * Marks seventeen default documents as having a changeable name by setting HasChangeableName to 1,
 * with one UPDATE per id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// UpdateRenamebleNameFlagsForMenuVDocs.cs
	/// MigrationID: 20140331200000
	/// </summary>
	[Description("UpdateRenamebleNameFlagsForMenuVDocs")]
	[Migration("20140331200000")]
	public class UpdateRenamebleNameFlagsForMenuVDocs : Migration
	{
		public override void Up()
		{
			// The list is only read by the loop below; a repeated id would just run the same
			// update again.
			var docIdsCanBeRenamed = new List<Guid>()
			{
				new Guid("6031886E-D6D9-4C88-B020-00D5BE433610"),
				new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E"),
				new Guid("A1628FA4-0157-4176-9917-14567D643577"),
				new Guid("8115DC49-E57D-40ED-A6E7-2EED47523280"),
				new Guid("4CD30B2F-2669-4A1E-BDE2-36DD6B9AE25A"),
				new Guid("54114B58-DDA8-4EAA-A749-4150A2867E6B"),
				new Guid("1EFCBE59-2E88-4AD1-9E78-47FE441DEAC2"),
				new Guid("F8F39230-23B4-48F1-AE36-610956CBEBB9"),
				new Guid("FD5EAFD1-1E1B-44DF-B21D-6B26A39470B8"),
				new Guid("EBA248E7-4F6B-44C2-81A2-764286270067"),
				new Guid("B67C2752-8716-4C75-8651-7C74C841F77E"),
				new Guid("4EF9AEA9-A376-4201-9B7B-843FE374B842"),
				new Guid("E503B1F1-C2A8-4002-9996-8B547D482F8E"),
				new Guid("E7D02E79-7793-47B4-9CEF-A3E60D527584"),
				new Guid("8C5C8054-8B87-441F-9D8C-A8FA0982249D"),
				new Guid("4BF5159F-44EA-40A9-9C41-B721D2BF16AF"),
				new Guid("D70F4700-D1A8-4567-A58C-E8327AADD7D8")
			};

			foreach (var guid in docIdsCanBeRenamed)
			{
				// The Guid goes into the SQL in its default text form, lower-case hex with
				// hyphens, for example 6031886e-d6d9-4c88-b020-00d5be433610; an id with no row
				// updates nothing.
				ExecuteNativeCommand("UPDATE WpDefaultDocuments SET HasChangeableName = 1 WHERE Id = '" + guid + "'");
			}
		}

		public override void Down()
		{

		}
	}
}
