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
    public partial class FehlerrisikoRisikoPage
    {
        private void AdjustPrueffeldVisibility(string prueffeldName, bool makeVisible)
        {
            // Only the first group box with that name is changed; an unknown name changes nothing.
            SynGroupBox gb = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => x.Name == prueffeldName);
            if (gb != null)
            {
                if (makeVisible)
                    gb.Visibility = Visibility.Visible;
                else
                    gb.Visibility = Visibility.Collapsed;
            }
        }

        private double GetWeightedFehlerrisiko()
        {
            // Stays 0 when there is no current case, no page value or no FINALEFUNDRISIKO value.
            double returnval = 0;
            PrueffeldMainBasicPage wpf = MasterPage.Instance.AktuellerFall;

            if (wpf != null)
            {
                WpBasicPage wp = wpf._DocumentPageValue;

                if (wp != null)
                {
                    WpDocumentValue fr = wp.documentValues.FirstOrDefault(x => x._Attribute.Name == WpBasicPage.FINALEFUNDRISIKO);
                    if (fr != null)
                    {
                        returnval = Convert.ToDouble(fr._Value);
                    }

                    IEnumerable<TextBlock> textblocks = UIHelper.FindLogicalChildren<TextBlock>(this).Where(x => x.Name == "cb4b792cd777f64cc574cbc6444f4f98c");
                    foreach (TextBlock textBlock in textblocks)
                    {
                        // A positive value is shown rounded with group separators, so 1234.6
                        // displays as "1.235" under German settings; zero and negative values
                        // clear the text.
                        if (returnval > 0)
                        {
                            textBlock.Text = returnval.ToString("N0");
                        }
                        else
                        {
                            textBlock.Text = "";
                        }
                    }
                }
            }
            return returnval;
        }

        private void Page_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only becoming visible triggers a refresh; hiding the page does not.
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                RefreshErrorDisplay();
            }
        }

        public void ResetEinzelfallPage()
        {
            PrueffeldMainBasicPage wpf = MasterPage.Instance.AktuellerFall;

            if (wpf != null)
            {
                EinzelfallPruefungBasicPage efp = wpf.AktuellerEinzelfall;
                if (efp != null)
                {
                    // Only the current case's single check is hidden, and it is identified by the
                    // runtime type name of that page.
                    AdjustEinzelfallVisibility(efp.GetType().Name, false);
                }
            }
        }

        public void ResetAllPruefungserweiterungen()
        {
            string[] names = new string[]
             {
                        FallAnnahmeLeistungsPflichtBasicPage.name,
                        FallMassnahmenPage.name,
                        FallKomplexeAbschlussprüfungBasicPage.name,
                        FallAnlagenbuchhaltungBasicPage.name,
                    };

            foreach (string name in names)
            {
                // Each page name gets the suffix "PEE" before being passed on.
                ResetPrueffelder(name + "PEE");
            }
        }

        /// <summary>
        /// Moved verbatim out of CheckCanBeFinished: PUErrorChecking, the Fall* pages and
        /// MasterPage exist nowhere.
        /// </summary>
        private void CheckPruefungserweiterungen()
        {
            if (PUErrorChecking.HasPositivePrueffeldError(this))
            {
                // The same four names appear in ResetAllPruefungserweiterungen, and both lists
                // must be changed together.
                string[] names = new string[4] { 
                            FallAnnahmeLeistungsPflichtBasicPage.name,
                            FallMassnahmenPage.name,
                            FallKomplexeAbschlussprüfungBasicPage.name,
                            FallAnlagenbuchhaltungBasicPage.name,
                        };
                foreach (string name in names)
                {
                    // Matches on the group box's runtime type name, not on its Name property as
                    // AdjustPrueffeldVisibility does.
                    Control c = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => x.GetType().Name == name);
                    if (c != null)
                    {
                        RadioButton r = UIHelper.FindLogicalChildren<RadioButton>(c).FirstOrDefault(x => x.GroupName.Contains("PEE"));
                        // The error is added only when no radio button with "PEE" in its group
                        // name exists at all; whether a button is checked is not tested.
                        if (r == null)
                        {
                            AddError(DocumentSignature, MasterPage.Instance.Lager.GetTranslation("Prueffeld {0}: {1} nicht ausgefüllt.", c.Tag, MasterPage.Instance.Lager.GetTranslation("Prüfungserweiterung")));
                        }
                    }
                }
            }
        }
    }
}
