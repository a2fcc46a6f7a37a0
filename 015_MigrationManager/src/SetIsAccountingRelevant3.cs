/*
 * Marks three more default documents as accounting relevant: Personalaufwand and the two interest
 * entries. It uses the list-and-loop pattern from SetIsAccountingRelevant.
 */
using System;
using System.Collections.Generic;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20130627130000")]
    [System.ComponentModel.Description("SetIsAccountingRelevant3")]
    public class SetIsAccountingRelevant3 : Migration
    {
        public override void Up()
        {
            List<string> guids = new List<string>();
            guids.Add("16B60899-9D95-4EA0-9E7A-B273199CEAB4"); // Personalaufwand
            guids.Add("14D53143-1826-47B3-9F28-066635E87061"); // Sonstige Zinsen und ähnliche Erträge
            guids.Add("68A243FE-7E56-481C-8933-CCBE29EC29E2"); // Zinsen und ähnliche Aufwendungen

            // Each string is parsed to a Guid and passed with true to
            // GetSQLSetIsAccountingRelevant. The statements run in list order.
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
