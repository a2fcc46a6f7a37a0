/*
 * Marks four default documents as accounting relevant by their Guids. The trailing comments give
 * the names.
 */
using System;
using System.Collections.Generic;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20130617152506")]
    [System.ComponentModel.Description("SetIsAccountingRelevant")]
    public class SetIsAccountingRelevant : Migration
    {
        public override void Up()
        {
            // The Guid strings are collected first and then parsed with new Guid inside the loop.
            // A malformed string would throw there, before its own statement runs.
            List<string> guids = new List<string>();
            guids.Add("766533D2-F333-4A6D-8AD6-3FE1B7BFADB1"); // Materialaufwand
            guids.Add("BC68DDBD-3291-4B1B-8B47-112F0AA439FD"); // Latente Steuern
            guids.Add("02A6D7E7-B56B-46BB-8D83-DF24CE28FB01"); // Konzern-Jahreserfolg
            guids.Add("DA5E5AC1-721A-4E7E-B409-A14ACF6B2E80"); // Konzerneigenkapital

            // Runs one GetSQLSetIsAccountingRelevant statement with true per Guid, in the order
            // they were added.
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
