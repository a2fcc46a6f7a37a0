using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für FehlerrisikoRisikoPage.xaml
    /// </summary>
    public partial class FehlerrisikoRisikoPage : WpBasicPage
    {
        private double risikobehaftetPU = 0;
        private const double mediumRiskUpperBoundary = 0.6;
        private double pu = 0.485;
        private readonly Dictionary<string, bool> restoredVisibilityTable;

        public FehlerrisikoRisikoPage()
        {
            this.InitializeComponent();

            restoredVisibilityTable = new Dictionary<string, bool>();
        }

        public override void InitPage()
        {
            InitBasicPage();
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(x => x.ValueChanged += CheckBox_ValueChanged);
            UpdatePageVisibility();
        }

        public override bool HasRichtextboxAttachments
        {
            get
            {
                return GroupBox4.Visibility != Visibility.Collapsed;
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdatePageVisibility();
        }

        public override void RefreshResult()
        {
            WpSoftDatabase wpdb = new WpSoftDatabase(MasterPage.Instance.Mandant.ConnectionString);

            try
            {
                wpdb.LoadDocumentValues(MasterPage.Instance.AktuellerFall);
                wpdb.LoadDocumentValues(DocumentationPage);

                double? maxFehlerrisiko = DataAccess.ConcatenatedDocumentValueTable.GetDoubleComparisonValue(MasterPage.Instance.AktuellerFall);
                if (maxFehlerrisiko.HasValue)
                {
                    this.risikobehaftetPU = (double)maxFehlerrisiko.Value;
                    pu = risikobehaftetPU / 100.0;
                }
                else
                {
                    risikobehaftetPU = 0.485;
                    pu = 0.485;
                }

                HideAndResetAttachments();
                ShowAttachments();
                ResultGrid.DataContext = DocumentationPage;
            }
            finally
            {
                if (wpdb != null)
                {
                    wpdb.Dispose();
                }
            }

            UpdatePageVisibility();
        }

        public override bool CheckCanBeFinished()
        {
            ResetErrorDisplay(DocumentSignature);

            bool cbVisible = false;
            bool ccVisible = false;
            bool crVisible = false;
            bool elVisible = false;

            if (restoredVisibilityTable.ContainsKey(name_CBAbfragen))
                cbVisible = restoredVisibilityTable[name_CBAbfragen];
            if (restoredVisibilityTable.ContainsKey(name_CCAbfragen))
                ccVisible = restoredVisibilityTable[name_CCAbfragen];
            if (restoredVisibilityTable.ContainsKey(name_CRAbfragen))
                crVisible = restoredVisibilityTable[name_CRAbfragen];
            if (restoredVisibilityTable.ContainsKey(name_LEAbfragen))
                elVisible = restoredVisibilityTable[name_LEAbfragen];

            if ((
                    (
                        (cbVisible && GroupBox7.IsVisible == false && RichTextBox2.IsEmpty)
                        |
                        (ccVisible && GroupBox16.IsVisible == false && RichTextBox3.IsEmpty)
                    )
                    |
                    (
                        (crVisible && GroupBox25.IsVisible == false && RichTextBox4.IsEmpty)
                        |
                        (elVisible && GroupBox34.IsVisible == false && RichTextBox5.IsEmpty)
                    )
                )
                )
            {
                AddError(DocumentSignature, "Bitte " + UIHelper.GetLabelText(TextBlock11) + " ausfüllen");
            }

            if (PUErrorChecking.HasPositivePrueffeldError(this))
            {
                string[] names = new string[4] { 
                            FallAnnahmeLeistungsPflichtBasicPage.name,
                            FallMassnahmenPage.name,
                            FallKomplexeAbschlussprüfungBasicPage.name,
                            FallAnlagenbuchhaltungBasicPage.name,
                        };
                foreach (string name in names)
                {
                    Control c = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => x.GetType().Name == name);
                    if (c != null)
                    {
                        RadioButton r = UIHelper.FindLogicalChildren<RadioButton>(c).FirstOrDefault(x => x.GroupName.Contains("PEE"));
                        if (r == null)
                        {
                            AddError(DocumentSignature, MasterPage.Instance.Lager.GetTranslation("Prueffeld {0}: {1} nicht ausgefüllt.", c.Tag, MasterPage.Instance.Lager.GetTranslation("Prüfungserweiterung")));
                        }
                    }
                }
            }

            return base.CheckCanBeFinished(this, DocumentSignature, _Documentation != null);
        }

        private void ShowAttachments()
        {
            PrueffeldMainBasicPage wpf = MasterPage.Instance.AktuellerFall;

            if (wpf != null)
            {
                WpBasicPage wp = wpf._DocumentPageValue;

                if (wp != null)
                {
                    IEnumerable<WpDocumentValue> possiblevalues = wp.documentValues.Where(x => x._Attribute.Name == WpBasicPage.PRUEFUNGSERWEITERUNG_ATTACHMENTS);

                    foreach (WpDocumentValue possiblevalue in possiblevalues)
                    {
                        string radiobuttongroup = possiblevalue._Value ?? "";
                        StackPanel stackpanel = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(x => x.Name == radiobuttongroup);
                        bool val;
                        if (possiblevalue._Value != null)
                        {
                            bool.TryParse(possiblevalue._Value, out val);
                        }
                        else
                        {
                            val = false;
                        }
                        restoredVisibilityTable[radiobuttongroup] = val;
                        if (stackpanel != null)
                            stackpanel.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
        }

        private void SynRichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            RefreshErrorDisplay();
        }

        private void Pruefungserweiterung_Ja_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                UpdatePageVisibility();
                ResetPrueffelder(rcb);
            }
        }

        private void Pruefungserweiterung_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                UpdatePageVisibility();
            }
        }

        private void ResetPrueffelder(SynRadioCheckBox rcb)
        {
            string radioName = rcb.Name.Replace("Ja", "Nein");
            ResetPrueffelder(radioName);
        }

        private void ResetPrueffelder(string radioName)
        {
            SynRadioCheckBox rcb = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).FirstOrDefault(x => x.Name == radioName);
            if (rcb != null)
            {
                rcb.IsChecked = false;
            }
        }
    }
}
