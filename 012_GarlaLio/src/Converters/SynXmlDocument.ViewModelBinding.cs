/*
 * Fills named controls on a page or window with values from its view model. BindControls first
 * stores a section name and view model in the shared fields currentSection and viewModel. The
 * later steps read those fields. For a WpViewModel, it copies hours and the worker value from the
 * selected schedule row into an hours-input view, then asks that view to recalculate. For the
 * planning board section, it sets two radio check boxes and a remark text from the data view
 * model.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using GarlaLio.MVVM.ViewModel;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using MinoTia;
using CommonServiceLocator;
using GarlaLio.Interface;
using GarlaLio.MVVM.View;
using GarlaLio.Presentation.Converters;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Reports;
using GarlaLio.DataAccess;
using System.Reflection;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// If the object is neither a page wrapper nor a framework element, currentSection and
        /// viewModel keep the values from an earlier call, and the steps below use them.
        /// </summary>
        private void BindControls(DependencyObject dependencyObject)
        {
            // The wrapper test comes first, so a wrapper takes its section name from its tab name
            // and not from its type.
            if ((dependencyObject as WpBasicPageWrapper) != null)
            {
                WpBasicPageWrapper WpPageWrapper = dependencyObject as WpBasicPageWrapper;

                this.currentSection = WpPageWrapper.TabName;
                this.viewModel = WpPageWrapper.ViewModel;
            }
            else if ((dependencyObject as FrameworkElement) != null)
            {
                FrameworkElement Window = dependencyObject as FrameworkElement;
                // The section name comes from the element's type. The view model becomes null when
                // the parent view model is not a ViewModelBase, which skips the WpViewModel step.
                this.currentSection = StaticMethodExtensions.GetWindowTypeName(Window.GetType());
                this.viewModel = Window.GetParentViewModel() as ViewModelBase;
            }

            if ((this.viewModel as WpViewModel) != null)
            {
                WpViewModel windowsDataContext = this.viewModel as WpViewModel;

                // Only the first UsedHoursInput found in the logical tree is filled. Any others
                // are left as they are.
                UsedHoursInput usedHourInputScheduleView = UIHelper.FindLogicalChildren<GarlaLio.Documents.Helpers.UsedHoursInput>(dependencyObject).FirstOrDefault();
                if (usedHourInputScheduleView != null)
                {
                    // A parent view model that is already set is kept. Only a missing one is
                    // filled from the window's data context.
                    if (usedHourInputScheduleView.GetParentViewModel() == null)
                    {
                        usedHourInputScheduleView.SetParentViewModel(windowsDataContext.GetParentViewModel());
                    }

                    // IsAssignableFrom is checked this way round, so it only matches
                    // ViewAuftragsPlanungsTable itself or one of its base types. The cast below
                    // still needs the exact type. The block is skipped when no schedule row is
                    // selected.
                    if (windowsDataContext.GetParentViewModel().GetType().IsAssignableFrom(typeof(ViewAuftragsPlanungsTable))
                        && (windowsDataContext.GetParentViewModel() as ViewAuftragsPlanungsTable)?.SelectedItem != null)
                    {
                        // Convert is called with no target type or parameter and with the current
                        // thread's culture. A null result becomes an empty string.
                        WorkHoursConverter NullCoalescingConverter = new WorkHoursConverter();

                        TextBox textBoxStd = UIHelper.FindLogicalChildren<TextBox>(usedHourInputScheduleView).FirstOrDefault(note => note.Name == "textBoxStd");
                        if (textBoxStd != null)
                        {
                            textBoxStd.Text = NullCoalescingConverter.Convert(((ViewAuftragsPlanungsTable)windowsDataContext.GetParentViewModel()).SelectedItem.NormAuslastung, null, null, Thread.CurrentThread.CurrentCulture)?.ToString() ?? "";
                        }

                        TextBox textBoxRuest = UIHelper.FindLogicalChildren<TextBox>(usedHourInputScheduleView).FirstOrDefault(note => note.Name == "textBoxRuest");
                        if (textBoxRuest != null)
                        {
                            textBoxRuest.Text = NullCoalescingConverter.Convert(((ViewAuftragsPlanungsTable)windowsDataContext.GetParentViewModel()).SelectedItem.PlanAuslastung, null, null, Thread.CurrentThread.CurrentCulture)?.ToString() ?? "";
                        }

                        TextBox textBoxArbeitskraft = UIHelper.FindLogicalChildren<TextBox>(usedHourInputScheduleView).FirstOrDefault(note => note.Name == "textBoxArbeitskraft");
                        if (textBoxArbeitskraft != null)
                        {
                            // The worker ID is assigned as it is, without the converter that the
                            // two hour values go through.
                            textBoxArbeitskraft.Text = ((ViewAuftragsPlanungsTable)windowsDataContext.GetParentViewModel()).SelectedItem.ArbeitskraftID;
                        }

                        // Runs after all three boxes are filled, so the calculation reads the new
                        // texts.
                        usedHourInputScheduleView.CalculateHours();
                    }
                }
            }

            // The section name is compared exactly with a localized resource string. The branch
            // only runs when the tab name or window type name equals that text.
            if (this.currentSection == Localization.Resources.Documents_AUftragsPlanung_Plantafel)
            {
                AuftragsPlanungTab1ViewModel viewModel = this.viewModel as AuftragsPlanungTab1ViewModel;

                if (viewModel != null)
                {
                    SynRadioCheckBox radioButtonAktiv = UIHelper.FindLogicalChildren<SynRadioCheckBox>(dependencyObject).FirstOrDefault(note => note.Name == "radioButtonAktiv");

                    if (radioButtonAktiv != null)
                    {
                        // GetDataViewModel must return a ViewAuftragsPlanung. The direct cast
                        // throws InvalidCastException for any other type, and the same holds for
                        // the two casts below.
                        radioButtonAktiv.Value = ((ViewAuftragsPlanung)viewModel.GetDataViewModel()).Anzeige;
                    }

                    SynRichTextBoxMvvm textBoxBemerkung = UIHelper.FindLogicalChildren<SynRichTextBoxMvvm>(dependencyObject).FirstOrDefault(note => note.Name == "textBoxBemerkung");
                    if (textBoxBemerkung != null)
                    {
                        // The remark is set through PlainText, so the text box gets the value
                        // without formatting.
                        textBoxBemerkung.PlainText = ((ViewAuftragsPlanung)viewModel.GetDataViewModel()).Bemerkung;
                    }

                    SynRadioCheckBox radioButtonMUS = UIHelper.FindLogicalChildren<SynRadioCheckBox>(dependencyObject).FirstOrDefault(note => note.Name == "radioButtonMUS");
                    if (radioButtonMUS != null)
                    {
                        radioButtonMUS.Value = ((ViewAuftragsPlanung)viewModel.GetDataViewModel()).MusFlag;
                    }
                }
            }
        }
    }
}
