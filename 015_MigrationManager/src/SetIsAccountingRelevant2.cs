/*
 * Marks one default document, Anlagengitter, as accounting relevant. It uses the same
 * list-and-loop pattern as SetIsAccountingRelevant.
 */
using System;
using System.Collections.Generic;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20130618133507")]
    [System.ComponentModel.Description("SetIsAccountingRelevant2")]
    public class SetIsAccountingRelevant2 : Migration
    {
        public override void Up()
        {
            List<string> guids = new List<string>();
            guids.Add("DBDD0844-AC60-4DB3-AAFA-60B0119B2330"); // Anlagengitter

            // The list holds one Guid, so the loop runs once.
            foreach (string guid in guids)
            {
                ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetIsAccountingRelevant(new Guid(guid), true));
            }
        }

        public override void Down()
        {
        }
    }
}
