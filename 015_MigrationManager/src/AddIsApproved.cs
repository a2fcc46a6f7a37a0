namespace MigrationManager
{
    using System;

    using Mindscape.LightSpeed.Migrations;
    using GarlaLio.Interface.Constants;

    /// <summary>
    /// Füge dem Ausgabegrid eine Mapping-Spalte für "IsApproved" (Dokument gebilligt) hinzu
    /// </summary>
    [Migration("20170919142501")]
    public class AddIsApproved : Migration
    {
        /// <summary>
        /// AddIsApproved constructor
        /// </summary>
        public AddIsApproved()
        {
        }

        /// <summary>
        /// Erstellt die neue Mapping-Spalte
        /// </summary>
        public override void Up()
        {
            // Adds the approval flag as a boolean column on the default definition, with false
            // passed as its last argument.
            this.AddColumn("WpDefaultDocument", null, "IsApproved", ModelDataType.Boolean, false);
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }
}
