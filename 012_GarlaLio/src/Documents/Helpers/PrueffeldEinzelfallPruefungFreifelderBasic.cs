/*
 * Keeps group-box headings in step with four goal checkboxes inside them, and ticks or clears
 * those boxes as groups are shown or hidden. The constructor hooks the base visibility event.
 * InitializePruefungsziel then applies each goal box's current state to its heading and subscribes
 * to ValueChanged, so later clicks repeat the update through AppendParameterToWording. That method
 * maps a box's text to a parameter via GetParameterFromPruefungsziel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Documents.Helpers.Freifragen;
using System.Windows;
using MinoTia;
using static Holders.TextTable;

namespace GarlaLio.Documents.Helpers
{
    public class PrueffeldEinzelfallPruefungFreifelderBasic : FreifelderBasic
    {
        /// <summary>
        /// These are the texts of the goal checkboxes, and a box counts as a goal only when its
        /// Text equals one of them exactly.
        /// </summary>
        private readonly string[] _pruefungsziele = new string[]
        {
            _("CA7025C1", 600),
            _("CA7025C1", 601),
            _("CA7025C1", 602),
            _("CA7025C1", 603)
        };

        public PrueffeldEinzelfallPruefungFreifelderBasic()
            : base()
        {
            this.QuestionVisibilityChanged += new System.Action<FreifelderBasic, FreifelderVisibilityChangedEventArgs>(freifelder_QuestionVisibilityChanged);
        }

        protected void freifelder_QuestionVisibilityChanged(FreifelderBasic sender, FreifelderVisibilityChangedEventArgs args)
        {
            SynGroupBox seGroupbox;

            // When a group becomes visible, only the first ticked goal box in it is set to
            // checked; because NewlyVisible is non-null inside this branch, the assignment always
            // writes true.
            seGroupbox = args.NewlyVisible as SynGroupBox;
            if (seGroupbox != null)
            {
                SynRadioCheckBox radioCheckBox = seGroupbox.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(FindCBsAndShowQuestion);
                if(radioCheckBox != null)
                {
                    radioCheckBox.IsChecked = (args.NewlyVisible != null) ;
                }
            }
            seGroupbox = args.NewlyHidden as SynGroupBox;
            if (seGroupbox != null)
            {
                // A hidden group has every radio checkbox cleared, goal or not, so nothing stays
                // selected out of view.
                List<SynRadioCheckBox> checkBoxes = seGroupbox.FindLogicalChildren<SynRadioCheckBox>().ToList();
                checkBoxes.ForEach(cb => cb.IsChecked = false);
            }

        }

        public void InitializePruefungsziel()
        {
            // This needs the logical children to exist, so it must run after the content is built;
            // boxes added later are neither updated nor subscribed.
            foreach (SynGroupBox groupBox in this.FindLogicalChildren<SynGroupBox>().ToList())
            {
                foreach (SynRadioCheckBox checkBox in groupBox.FindLogicalChildren<SynRadioCheckBox>().Where(FindCBs).ToList())
                {
                    AppendParameterToWording(groupBox, checkBox);
                    checkBox.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(pruefungszielCheckBox_ValueChanged);
                }
            }
        }

        protected void pruefungszielCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (sender as SynRadioCheckBox != null)
            {
                SynRadioCheckBox senderCheckbox = sender as SynRadioCheckBox;
                // The heading to edit belongs to the nearest enclosing group box of the changed
                // checkbox.
                SynGroupBox parent = senderCheckbox.TryFindParent<SynGroupBox>();
                AppendParameterToWording(parent, senderCheckbox);
            }
        }

        /// <summary>
        /// A ticked box whose parameter is absent from the heading inserts its parameter after the
        /// placeholder text, keeping the placeholder. An unticked box removes its parameter. Options
        /// without a mapped parameter leave the heading untouched.
        /// </summary>
        private void AppendParameterToWording(SynGroupBox synGroupbox, SynRadioCheckBox synCheckbox)
        {
            string wording = synGroupbox.TitleText;
            string checkboxValue = synCheckbox.Text;
            string parameter = GetParameterFromPruefungsziel(checkboxValue);

            // Example: with heading 'T' plus placeholder and parameter 'p', ticking yields 'T',
            // placeholder, 'p'. Replace acts on every occurrence, so unticking strips 'p' wherever
            // it appears in the heading, even inside other text.
            if (string.IsNullOrEmpty(parameter) == false)
            {
                if (synCheckbox.Value == true)
                {
                    // A ticked box whose parameter is already present skips both branches, so
                    // ticking again never duplicates it.
                    if (wording.Contains(parameter) == false)
                    {
                        wording = wording.Replace(_("CA7025C1", 631), _("CA7025C1", 631) + parameter);
                        synGroupbox.TitleText = wording;
                        return;
                    }
                }

                if (synCheckbox.Value == false)
                {
                    if (wording.Contains(parameter))
                    {
                        wording = wording.Replace(parameter, "");
                        synGroupbox.TitleText = wording;
                    }
                }
            }

        }

        private string GetParameterFromPruefungsziel(string pruefungsziel)
        {
            // Texts outside the four goals keep the empty result, which makes
            // AppendParameterToWording leave the heading alone.
            string returnValue = "";

            if (pruefungsziel == _("CA7025C1", 600))
            {
                returnValue = _("CA7025C1", 687);
            }
            else if (pruefungsziel == _("CA7025C1", 601))
            {
                returnValue = _("CA7025C1", 696);
            }
            else if (pruefungsziel == _("CA7025C1", 602))
            {
                returnValue = _("CA7025C1", 853);
            }
            else if (pruefungsziel == _("CA7025C1", 603))
            {
                returnValue = _("CA7025C1", 705);
            }

            return returnValue;
        }

        private bool FindCBsAndShowQuestion(SynRadioCheckBox radioCheckBox)
        {
            // Unlike FindCBs, this filter also requires the box to be ticked.
            if (radioCheckBox.Value == true)
            {
                return _pruefungsziele.Contains(radioCheckBox.Text) == true;
            }
            else
            {
                return false;
            }
        }

        private bool FindCBs(SynRadioCheckBox radioCheckBox)
        {
            return _pruefungsziele.Contains(radioCheckBox.Text);
        }
    }

}
