/*
 * Seeds one preset data set: a sample Mandant, a Jahresabschluss for it, and one document in that
 * Jahresabschluss, each inserted through an SQL string from DefaultConfigHelpers. Values are first
 * gathered in anonymous objects and then handed to the helpers argument by argument. The three
 * rows are linked by Constants.WpPresetGuid ids: the Jahresabschluss carries the Mandant id and
 * the document carries the Jahresabschluss id. Every date field that is set uses the same fixed
 * date.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20160511163500")]
    [Description("AddPresets")]
    public class AddPresets : Migration
    {
        public AddPresets()
        {
        }

        public override void Up()
        {
            // This shared date is 1 January 2016 at midnight. It is used for auditDate,
            // lastAccessDate, legalPeriodFrom, calculationForecastPeriodFrom and riskValue below.
            var d = new DateTime(2016, 1, 1);

            #region Mandant

            // Nullable members need casts such as (bool?)null, because an anonymous type cannot
            // infer a member type from a bare null literal. The cast also fixes the type that is
            // passed on to the helper.
            var mandant = new
            {
                mandantId = Constants.WpPresetGuid.Mandant
                , name = "Muster AG"
                , firmenId = "17608"
                , slogan = "StB Mustermann"
                , isConsolidatedPerDefault = (bool?)null
                , isSuccessorPerDefault = (bool?)null
                , isAbroadPerDefault = (bool?)null
                , reportMandantHolderPositionId = (Guid?)null
                , hasGoingConcernHintPerDefault = (bool?)null
                , mandantFormArt = "juristisch"
                , manuelleUmrechungsparitaet = (decimal?)null
                , isAgbAktiv = (bool?)null
                , guid = (Guid?)null
            };

            // Arguments follow the helper's parameter order, not the member order of the object
            // above. For example, manuelleUmrechungsparitaet is passed second, so reordering the
            // call to match the object would shift values into other parameters.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSqlInsertMandant(
                mandant.mandantId
                , mandant.manuelleUmrechungsparitaet
                , mandant.name
                , mandant.firmenId
                , mandant.slogan
                , mandant.isConsolidatedPerDefault
                , mandant.isSuccessorPerDefault
                , mandant.isAbroadPerDefault
                , mandant.reportMandantHolderPositionId
                , mandant.hasGoingConcernHintPerDefault
                , mandant.mandantFormArt
                , mandant.isAgbAktiv
                , mandant.guid));

            #endregion


            #region Jahresabschluss

            // mandantId repeats Constants.WpPresetGuid.Mandant from the Mandant row inserted just
            // before. That row is inserted first so the id already exists when this row names it.
            var jahresabschluss = new
            {
                jahresabschlussId = Constants.WpPresetGuid.Jahresabschluss
                , auditDate = (DateTime?)d
                , mandantId = Constants.WpPresetGuid.Mandant
                , globalPlanningImportanceThreshold = (float?)null
                , globalPlanningImportanceThresholdCurrency = (string)null
                , globalGoBImportanceThreshold = (float?)null
                , globalGoBImportanceThresholdCurrency = (string)null
                , dateOfReport = (DateTime?)null
                , companyName = "Muster AG"
                , defaultXbrlReportingElementIdList = (string)null
                , defaultErlaeuterungsBerichtFilterOptionsXml = (string)null
                , isValuesFilled = false
                , isConsolidated = false
                , isSuccessor = false
                , isAbroad = false
                , lastAccessDate = d
                , hasGoingConcernHint = false
                , legalPeriodFrom = d
                , isIndividualParserLookupChosen = false
                , calculationForecastPeriodFrom = d
                , calculationForecastPeriodTo = (DateTime?)null
                , remainingRuntimeFilePath = (string)null
                , isRemainingRuntimeCalculationActiv = false
                , riskValue = d
                , entryValuesChosenType = (int?)null
                , explicitParserLookupFilePath = (string)null
                , isExplicitParserLookupChosen = true
            };

            // Again the helper's order differs from the object. isValuesFilled is passed eighth,
            // before dateOfReport, and defaultErlaeuterungsBerichtFilterOptionsXml comes after
            // isAbroad.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSqlInsertJahresabschluss(
                jahresabschluss.jahresabschlussId
                , jahresabschluss.auditDate
                , jahresabschluss.mandantId
                , jahresabschluss.globalPlanningImportanceThreshold
                , jahresabschluss.globalPlanningImportanceThresholdCurrency
                , jahresabschluss.globalGoBImportanceThreshold
                , jahresabschluss.globalGoBImportanceThresholdCurrency
                , jahresabschluss.isValuesFilled
                , jahresabschluss.dateOfReport
                , jahresabschluss.companyName
                , jahresabschluss.defaultXbrlReportingElementIdList
                , jahresabschluss.isConsolidated
                , jahresabschluss.isSuccessor
                , jahresabschluss.isAbroad
                , jahresabschluss.defaultErlaeuterungsBerichtFilterOptionsXml
                , jahresabschluss.hasGoingConcernHint
                , jahresabschluss.lastAccessDate
                , jahresabschluss.legalPeriodFrom
                , jahresabschluss.isIndividualParserLookupChosen
                , jahresabschluss.calculationForecastPeriodFrom
                , jahresabschluss.calculationForecastPeriodTo
                , jahresabschluss.remainingRuntimeFilePath
                , jahresabschluss.isRemainingRuntimeCalculationActiv
                , jahresabschluss.riskValue
                , jahresabschluss.entryValuesChosenType
                , jahresabschluss.explicitParserLookupFilePath
                , jahresabschluss.isExplicitParserLookupChosen
                )
            );

            #endregion


            #region WPDocument

            // The document gets the Grundsatzfragen preset id and is tied to the preset
            // Jahresabschluss through jahresabschlussId. Besides the two ids, only the three
            // Brieftext fields and menuOrderNumber carry values. Every flag is false, menuWeight
            // is 0, and the remaining members are null.
            var wpDocument = new
            {
                documentId = Constants.WpPresetGuid.WpDocument.Grundsatzfragen
                , brieftextPruefungsurteil = "A"
                , brieftextPruefungsbericht = "A"
                , brieftextPruefungsauftrag = "A"
                , isMautErfuellt = false
                , isKoerschRegulated = false
                , isKoerschRegulatedInterface = false
                , isUserDefined = false
                , jahresabschlussId = Constants.WpPresetGuid.Jahresabschluss
                , menuId = (Guid?)null
                , pruefungsschwerpunkt = (Guid?)null
                , pruefungsbereich = (Guid?)null
                , isLocked = false
                , maxImportance = (float?)null
                , palButtonText = (string)null
                , usedMenuId = (Guid?)null
                , menuOrderNumber = (int?)584679
                , lastModificationType = (int?)null
                , isShutDown = false
                , isAnlagenverzeichnisRelevant = false
                , menuWeight = 0
                , filterRegularExpressions = (string)null
                , filterVariables = (string)null
                , usedTemplateId = false
                , option = (int?)null
                , isBlockDocument = false
                , isSumDocument = false
            };

            // pruefungsbereich is passed after menuOrderNumber, and isLocked after
            // lastModificationType, following the helper's signature rather than the object's
            // member order.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSqlInsertDocument(
                wpDocument.documentId
                , wpDocument.brieftextPruefungsurteil
                , wpDocument.brieftextPruefungsbericht
                , wpDocument.brieftextPruefungsauftrag
                , wpDocument.isMautErfuellt
                , wpDocument.isKoerschRegulated
                , wpDocument.isKoerschRegulatedInterface
                , wpDocument.isUserDefined
                , wpDocument.jahresabschlussId
                , wpDocument.menuId
                , wpDocument.pruefungsschwerpunkt
                , wpDocument.maxImportance
                , wpDocument.palButtonText
                , wpDocument.usedMenuId
                , wpDocument.menuOrderNumber
                , wpDocument.pruefungsbereich
                , wpDocument.lastModificationType
                , wpDocument.isLocked
                , wpDocument.isShutDown
                , wpDocument.isAnlagenverzeichnisRelevant
                , wpDocument.menuWeight
                , wpDocument.filterRegularExpressions
                , wpDocument.filterVariables
                , wpDocument.usedTemplateId
                , wpDocument.option
                , wpDocument.isBlockDocument
                , wpDocument.isSumDocument 
                )
                );

            #endregion

        }

        /// <summary>
        /// Down has no steps, so the preset rows stay when migrating below this version.
        /// </summary>
        public override void Down()
        {
        }
    }
}
