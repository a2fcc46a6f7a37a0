namespace GarlaLio.MVVM.Trees
{
    /// <summary>
    /// Which tree a WpTree shows: the accounting and account-selection trees, the report and
    /// job-planning trees, and the account lists of the target-assignment documents.
    /// </summary>
    public enum WpTreeType
    {
        AccountingTree,
        AccountSelectionTree,
        AccountsListTree,
        AccountsListBoundTree,
        SimpleAccountsListTree,
        ReportBalanceTree,
        A_BalancingTree,
        A_FixedAssets,
        A_Aufwand,
        A_Ertrag,
        AuftragsPlanAccountTree,
        AuftragsPlanBilanz,
        // The planning tabs name the two planning trees so: the job tree and the balance-menu tree.
        AuftragsPlanung = AuftragsPlanAccountTree,
        AuftragsPlanungMenu = AuftragsPlanBilanz,
        StandardAccounts,
        AccountsWithDavon,
        AccountsForCalculation,
        AccountsForMapping,
        AccountsForDocuments,
        AccountsForBalanceAnalysis,
        AccountsForLossCalculation,
        AccountsForIncomeOutcomeDetermination,
        AccountsForOpCalculation,
        AccountsForIndividualProcedure,
        CalculationText,
        CalculationFormula,
        CalculationRounding,
        StandardAccountsForTargetAssignmentDocumentStandardTaxes,
        StandardAccountsForTargetAssignmentDocumentGooBronze,
        StandardAccountsForTargetAssignmentDocumentGooSilver,
        StandardAccountsForTargetAssignmentDocumentGooGold,
        StandardAccountsForTargetAssignmentDocumentGooPlatinum,
        StandardAccountsForTargetAssignmentDocumentGooSky,
        StandardAccountsForTargetAssignmentDocumentGooExpenseStatement,
        DavonVermerkeForTargetAssignmentDocument,
        GeschaeftsfuehrungsverguetungUeberHoldingAccountsForTargetAssignmentDocument,
        VermoegensUndErtragslageForZielbestimmungsdokument,
    }
}
