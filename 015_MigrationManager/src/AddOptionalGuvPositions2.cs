/*
 * Applies the same addfunction = 1 update to thirteen more default documents, with one
 * executeUpdate call each. Every call is a separate update on documentbydefaultdocument keyed by
 * DefaultDocumentID, so the calls do not depend on one another and their order does not affect the
 * result. A GUID with no matching rows changes nothing.
 */
using System;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20171120111000")]
    public class AddOptionalGuvPositions2 : Migration
    {

        public AddOptionalGuvPositions2()
        {
        }

        public override void Up()
        {
            executeUpdate(WpDefaultDocumentGuid.ErhoehungBestandFertigUndUnfertig);
            executeUpdate(WpDefaultDocumentGuid.AndereAktivierteEigenleistungen);
            executeUpdate(WpDefaultDocumentGuid.Abschreibungen);           
            executeUpdate(WpDefaultDocumentGuid.GewinnabfuehrungsErtrag);           
            executeUpdate(WpDefaultDocumentGuid.BeteiligungsErtrag);           
            executeUpdate(WpDefaultDocumentGuid.WertpapierErtrag);           
            executeUpdate(WpDefaultDocumentGuid.SonstigerZinsErtrag);           
            executeUpdate(WpDefaultDocumentGuid.AbschreibungenFinanzanlagen);           
            executeUpdate(WpDefaultDocumentGuid.VerlustuebernahmeAufwand);           
            executeUpdate(WpDefaultDocumentGuid.ZinsAufwand);           
            executeUpdate(WpDefaultDocumentGuid.ErtragsSteuer);           
            executeUpdate(WpDefaultDocumentGuid.SonstigeSteuer);           
            executeUpdate(WpDefaultDocumentGuid.VerlustuebernahmeErtrag);           
        }

        /// <summary>
        /// A private copy of the helper in AddOptionalGuvPositions; editing one copy does not
        /// change the other. The GUID is formatted into the quotes in its default hyphenated form.
        /// </summary>
        private void executeUpdate(Guid defaultDocumentId)
        {
            var command = string.Format(@"update documentbydefaultdocument set addfunction = 1 where DefaultDocumentID = '{0}'", defaultDocumentId);
            ExecuteNativeCommand(command);
        }

        /// <summary>
        /// Empty, so migrating down leaves addfunction set on these rows.
        /// </summary>
        public override void Down()
        {
        }
    }
}
