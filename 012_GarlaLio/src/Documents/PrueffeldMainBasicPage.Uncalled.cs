using log4net;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO.DLS.Convertors;
using Syncfusion.DocIO;
using MinoTia;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Helpers;


namespace GarlaLio.Documents
{
    public partial class PrueffeldMainBasicPage
    {
        public bool NoLowRiscPflichtEinzelfragen
        {
            get
            {
                // Stays true when the single-case page is absent, has no data manager, or has no
                // matching answer.
                var value = true;

                if(EinzelfallPruefungPage != null)
                {
                    // A page marked as not applying yields false here, not the true of a page that
                    // is absent, so callers must treat "absent" and "not applicable" differently.
                    if(EinzelfallPruefungPage.DoesPageNotApply)
                    {
                        return false;
                    }

                    var documentDataManager = EinzelfallPruefungPage.GetDataManager();

                    IEnumerable<WpDocumentValue> lowRiscValues
                        = documentDataManager?.documentValues.Where(docValue => docValue.Assertion?.SourceDataRef == "inputPolo"
                            && docValue.Value?.Data == "1e6c10f8-5522-417f-9d05-a1be88f27cf0");

                    if(lowRiscValues != null)
                    {
                        foreach(var entry in lowRiscValues)
                        {
                            if(entry?.Assertion?.Data is "inputField"
                                || entry?.Assertion?.Data is "verifiedInputField")
                            {
                                value = false;
                            }
                        }
                    }
                }

                return value;
            }
        }

        public bool NoLowRiscFreiwilligeEinzelfragen
        {
            get
            {
                // Three checks run in order and each may overwrite the result, so the last
                // applicable one decides: the justification group box check below can turn a false
                // from the earlier checks back into true.
                var value = true;

                // Without the inherent risk page the other checks are skipped entirely, even if
                // the single-case page exists.
                if(InhaerentesRisikoPage == null)
                {
                    return true;
                }

                var risiko = InhaerentesRisikoPage.GetDataManager().documentValues.FirstOrDefault(docValue => docValue.Assertion.SourceDataRef == "riskRange");

                if(risiko != null && risiko.Assertion != null)
                {
                    // Compared case-insensitively here, while the required-questions property
                    // compares the same reference with exact case.
                    if(risiko.Assertion.Data.Equals("1e6c10f8-5522-417f-9d05-a1be88f27cf0", StringComparison.OrdinalIgnoreCase))
                    {
                        value = false;
                    }
                }

                if(EinzelfallPruefungPage != null)
                {
                    if(!EinzelfallPruefungPage.DoesPageNotApply)
                    {
                        var risikojustierungRadioCheckboxen = EinzelfallPruefungPage.FindLogicalChildren<SynRadioCheckBox>().Where(checkBox => MinoTia.UIHelper.GetName(checkBox) is "cbRisikoJustierung");

                        var risikojustierungList = EinzelfallPruefungPage.GetDataManager().documentValues.Where(docValue => docValue.Assertion.SourceDataRef == "risikojustierung").ToList();

                        // Both the stored adjustment values and the matching checkboxes must
                        // number more than one; a single value or a single checkbox leaves the
                        // result unchanged.
                        if(1 < risikojustierungList.Count() && risikojustierungRadioCheckboxen != null)
                        {
                            if(1 < risikojustierungRadioCheckboxen.Count())
                            {
                                foreach(var radioCheckbox in risikojustierungRadioCheckboxen)
                                {
                                    var tag = radioCheckbox.Tag as string;

                                    if(!string.IsNullOrEmpty(tag))
                                    {
                                        // Tags may carry braces around the reference; they are
                                        // stripped so the value matches the stored data ref, which
                                        // is compared without braces.
                                        tag = tag.Replace("{", "").Replace("}", "");

                                        if(risikojustierungList.Any(riskValue => riskValue.Value.DataRef == tag))
                                        {
                                            value = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if(EinzelfallPruefungPage != null)
                {
                    if (EinzelfallPruefungPage.DoesPageNotApply == false)
                    {
                        var riskAdjustmentList = EinzelfallPruefungPage.GetDataManager().documentValues.Where(docValue => docValue.Assertion.SourceDataRef == "inputRiskAdjustment").ToList();

                        // More than one risk adjustment entry sets false, but only while a group
                        // box named GroupBoxJustification exists on the page; without it the
                        // result is forced back to true.
                        if(riskAdjustmentList.Count() > 1)
                        {
                            value = false;

                            bool groupBoxesCount = EinzelfallPruefungPage.FindLogicalChildren<SynGroupBox>().FirstOrDefault(groupBox => MinoTia.UIHelper.GetName(groupBox) == "GroupBoxJustification") != null;

                            if(groupBoxesCount == false)
                            {
                                value = true;
                            }
                        }
                    }
                }

                return value;
            }
        }

        public int RiscValue
        {
            get
            {
                // Stays 0 when the inherent risk page is absent, the value is missing, or the text
                // is not an integer, so 0 means both "unknown" and a real zero.
                int result = 0;

                if(InhaerentesRisikoPage != null)
                {
                    var documentDataManager = InhaerentesRisikoPage.GetDataManager();

                    WpDocumentValue documentValue = documentDataManager?.documentValues.FirstOrDefault(docValue => docValue.Assertion.SourceDataRef == "riskRange");

                    if(documentValue != null && documentValue.Assertion?.Data != null)
                    {
                        // TryParse already writes 0 on failure; the else branch restates that.
                        if(int.TryParse(documentValue.Assertion.Data, out result))
                        {
                            // Do nothing
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                    else
                    {
                        result = 0;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Needs both a risk value of at least 5 and the focus flag on the inherent risk page; a
        /// page of another type counts as not focused.
        /// </summary>
        public bool IsSchwerpunktposition => RiscValue >= 5 && (InhaerentesRisikoPage as InhaerentesRisikoPage)?.IsFocusPosition == true;

        #region public void RefreshSubPage(WpBasicPage subPage)

        public void RefreshSubPage(WpBasicPage subPage)
        {
            // The async lambda runs as an Action, so exceptions after the first await reach the
            // catch here rather than the dispatcher; the caller is not told when the refresh ends.
            Action refreshAction = async () =>
            {
                var mySubPage = subPage;

                try
                {
                    // The data manager is uploaded before page changes are triggered, so the page
                    // recalculates from the reloaded values.
                    await UploadDataManager(mySubPage, true);

                    mySubPage.TriggerPageChanges();
                }
                catch(Exception ex)
                {
                    Logger.Error($"RefreshSubPage(WpBasicPage subPage)->Exception: {ex.Message}{ex.StackTrace}");
                }
            };

            // Background priority lets pending input and rendering run before the refresh.
            var myOperation = Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, refreshAction);
        }
        #endregion

    }
}
