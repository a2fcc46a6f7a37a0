/*
 * Sets the position level through Resources.UpdatePositionLevelString for two levels in turn.
 * After each update it changes a Numbering column to a nullable Int32, first on the
 * default-position table and then on the default-position-value table.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20160217171436")]
    public class AlignPositionForIBalanceItem : Migration
    {
        public AlignPositionForIBalanceItem()
        {
        }

        public override void Up()
        {
            // Align all position objects that implement the IBalanceItem interface, since some positions are moved beeing davon document and others were not.
            string updatePositionLevelSql = string.Format(Resources.UpdatePositionLevelString, WpDefaultPositionLevel.Informalistic.EvaluateConstantValue());

            // The format string holds the evaluated constant of
            // WpDefaultPositionLevel.Informalistic. The same resource string is reused below with
            // the Davon level.
            ExecuteNativeCommand(updatePositionLevelSql);

            ChangeColumn(
                Resources.MsTableDefaultPosition
                , null
                , Resources.MsFieldNumbering
                , ModelDataType.Int32
                , true             
            );

            updatePositionLevelSql = string.Format(Resources.UpdatePositionLevelString, WpDefaultPositionLevel.Davon.EvaluateConstantValue());

            ExecuteNativeCommand(updatePositionLevelSql);

            ChangeColumn(
                Resources.MsTableDefaultPositionValue
                , null
                , Resources.MsFieldNumbering
                , ModelDataType.Int32
                , true
            );
        }

        public override void Down()
        {
        }
    }
}
