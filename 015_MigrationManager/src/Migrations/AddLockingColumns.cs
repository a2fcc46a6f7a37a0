/*
 * Adds three locking columns to Jahresabschluss on Up and drops them on Down, printing errors
 * instead of throwing them. Only LockDate is passed true for nullability, and LockComment is sized
 * 250.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20091208132430")]
    [Description("Spalten für Ein- und Auschecken hinzugefügt")]
    public class AddLockingColumns : Migration
    {
        /// <summary>
        /// Each column has a try of its own; if one fails (it exists already, say) the error is
        /// printed and the other columns are still added.
        /// </summary>
        public override void Up()
        {
            // Each lambda delays its AddColumn call until the loop runs it, so each call can sit
            // inside its own try.
            foreach (Action addColumn in new Action[]
            {
                () => AddColumn("Jahresabschluss", null, "IsLocked", ModelDataType.Boolean),
                () => AddColumn("Jahresabschluss", null, "LockDate", ModelDataType.DateTime, true),
                () => AddColumn("Jahresabschluss", null, "LockComment", ModelDataType.String, false, 250)
            })
            {
                try
                {
                    addColumn();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            
        }

        public override void Down()
        {
            // A single try wraps all three drops. If IsLocked cannot be dropped, LockDate and
            // LockComment stay in the table and only the message is printed.
            try
            {
                DropColumn("Jahresabschluss", null, "IsLocked");
                DropColumn("Jahresabschluss", null, "LockDate");
                DropColumn("Jahresabschluss", null, "LockComment");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
           
        }
    }
}
