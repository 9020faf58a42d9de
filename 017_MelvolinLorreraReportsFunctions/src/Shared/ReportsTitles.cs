/*
 * Holds the display titles for reports as public static strings, split by blank lines into plant
 * assets, remittance, budget and a larger finance block; callers read them by name, and there is
 * no lookup or logic. The fields are neither const nor readonly, so an assignment anywhere in the
 * process changes the title for every later reader.
 */
using System;
using System.Collections.Generic;

namespace Melvolin.Lorrera.Reports.Functions.Shared
{
    /// <summary>
    /// Being static, the class cannot be instantiated; every member is reached through the type
    /// name.
    /// </summary>
    public static class ReportsTitles
    {
        /// <summary>
        /// Plant assets block; PlantAssetsInventoryVsGLTitle writes "G/L" with a slash and "vs."
        /// with a period, both of which its name leaves out.
        /// </summary>
        public static string PlantAssetsReportTitle = "Plant Assets Report";
        public static string PlantAssetsInventoryTitle = "Plant Assets Inventory";
        public static string PlantAssetsListByFunctionSectionRoomTitle = "Plant Assets List by Function/Section/Room";
        public static string SearchPlantAssetsTitle = "Search Plant Assets";
        public static string AssetsWrittenOffTitle = "Assets Written Off";
        public static string ChangesInPlantAssetsTitle = "Changes In Plant Assets";
        public static string PlantAssetsInventoryVsGLTitle = "Plant Assets Inventory vs. G/L";
        public static string PlantAssetsAccountingTitle = "Plant Assets Accounting";

        /// <summary>
        /// Remittance block; names and texts do not always match, e.g. RemittanceDistributionTitle
        /// shows only "Distribution Report", so search by text as well as by name when tracing a
        /// heading.
        /// </summary>
        public static string RemittanceSummaryTitle = "Remittance Summary";
        public static string RemittanceHistoryTitle = "Remittance History";
        public static string TitheAndMissionComparisonTitle = "Tithe and Mission Comparison";
        public static string RemittanceDistributionTitle = "Distribution Report";        
        public static string IndividualOfferingTitle = "Individual Offering";        
        public static string EntityHistoryTitle = "Entity History";        
        public static string OfferingCodeTitle = "Offering Code Report";        
        public static string IngatheringTitle = "Ingathering Report";        
        public static string RetirementAndHealthCareTitle = "Retirement And Health Care";        
        public static string ChurchTitle = "Church Report";        
        public static string RemittanceToHigherOrganizationTitle = "Remittance To Higher Organization";        
        public static string GCNADSpecificDonationsTitle = "GC/NAD Specific Donations Report";        
        public static string DivisionOfferingAndTitheTitle = "Division Offering And Tithe Report";        
        public static string TransmittalSummaryTitle = "Transmittal Summary";        
        public static string QuarterlyStatisticalTitle = "Quarterly Statistical Report";
        public static string SabbathSchoolOfferingComparisonTitle = "Sabbath School Offering Comparison";
        public static string TitheBreakoutTitle = "Tithe Breakout";
        /// <summary>
        /// The field name is spelled RemitanceAccountingTitle with one t while its text reads
        /// "Remittance"; references must use the name as it stands.
        /// </summary>
        public static string RemitanceAccountingTitle = "Remittance Accounting";

        /// <summary>
        /// Budget block; BudgetAccountingPreviewTitle shows "Automatic Transfer on Budget -
        /// Preview", sharing only "Budget" and "Preview" with its name.
        /// </summary>
        public static string BudgetBasisByPercentageTitle = "Budget Basis By Percentage";
        public static string TravelComparisonTitle = "Travel Comparison";
        public static string BudgetInquiryTitle = "Budget Inquiry";
        public static string BudgetAccountingPreviewTitle = "Automatic Transfer on Budget - Preview";

        /// <summary>
        /// Last block, covering payments, registers, ledgers, statements, charts and revolving fund
        /// reports.
        /// </summary>
        public static string ACHSlipTitle = "ACH Slip Print";
        public static string AgingStatementWoAllocationTitle = "Aging Statement Without Allocation";
        public static string APARDownloadTitle = "AP and AR Download Report";
        public static string APInvoiceInquiryTitle = "AP Invoice Inquiry";
        /// <summary>
        /// The combined register title lists the four register kinds that also have their own
        /// titles just below.
        /// </summary>
        public static string CHRIWTRegisterTitle = "Check/Receipt/Invoice/Wire Transfer Register";
        /// <summary>
        /// These four names, along with OutOfNatureAdjustment and RevolvingReportByState, carry no
        /// "Title" suffix, so a search for names ending in Title misses them.
        /// </summary>
        public static string CheckRegister = "Check Register";
        public static string ReceiptRegister = "Receipt Register";
        public static string InvoiceRegister = "Invoice Register";
        public static string WireTransferRegister = "Wire Transfer Register";
        public static string DebitCreditMemoTitle = "Debit/Credit Memo";
        public static string GeneralLedgerTitle = "General Ledger";
        /// <summary>
        /// The print titles show the action, e.g. InvoiceTitle gives "Print Invoice" rather than
        /// "Invoice".
        /// </summary>
        public static string InvoiceTitle = "Print Invoice";
        public static string CheckTitle = "Print Check";
        public static string JournalTitle = "Journal Report";
        public static string PaymentReceiptHistoryTitle = "Payment/Receipt History Report";
        public static string ReceiptTitle = "Print Receipt";
        public static string StatementOfAccountTitle = "Statement of Account";
        public static string StatementOfFinancialActivityTitle = "Statement of Financial Activity";
        public static string StatementOfFinancialActivityProjectTitle = "Statement of Financial Activity Project";
        public static string SummaryOfActivityByFunctionTitle = "Summary of Activity by Function";
        public static string StatisticsOfEntriesByFunctionsTitle = "Statistics Of Entries By Functions";
        public static string TransactionInquiryTitle = "Transaction Inquiry";
        public static string TrialBalanceTitle = "Trial Balance";
        public static string TrialBalanceBudgetTitle = "Trial Balance Budget/Actual";
        public static string OutOfNatureAdjustment = "Out Of Nature Adjustment Preview";
        public static string ReconciliationReportTitle = "Reconciliation Report";
        public static string ReleaseFromRestrictionPreviewTitle = "Release From Restriction - Preview";
        public static string CreateAuditFileReportTitle = "Create Audit File - Report";
        /// <summary>
        /// The text begins with a space, which stays in any heading or string built from it.
        /// </summary>
        public static string Report1099Title = " 1099 Report";
        public static string ChartOfAccountTitle = "Chart of Accounts";
        public static string ChartOfFundsTitle = "Chart of Funds";
        public static string ChartOfRestrictionTitle = "Chart of Restriction";
        public static string EntityJournalTypeTitle = "Entity Journal Type Report";
        public static string EntityPeriodReportTitle="Entity Period Report";
        public static string RevolvingFundAccountingPreviewTitle = "Revolving Fund Accounting - Preview";
        public static string TransactionSummaryTitle = "Transaction Summary Report";
        /// <summary>
        /// The text "Exception Report" does not mention the revolving fund, so the heading alone
        /// does not tell it apart from other exception reports.
        /// </summary>
        public static string RevolvingFundExceptionTitle = "Exception Report";
        public static string UnitizedActivityTitle = "Unitized Activity";
        public static string ConferenceFundsTitle = "Conference Funds";
        public static string UnitizedReportTitle = "Unitized Report";
        public static string DemandDepositAnalysisTitle = "Demand Deposit Analysis";
        public static string LoanApprovedAmountTitle = "Loan Approved Amount";
        public static string RevolvingSummaryAccountsTitle = "Revolving Summary of Accounts";
        public static string RevolvingReportByState = "Report by State";
        public static string SubAccountTitle = "Sub-Account Report";
    }
}
