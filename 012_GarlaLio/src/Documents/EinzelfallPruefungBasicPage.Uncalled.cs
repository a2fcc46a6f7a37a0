namespace GarlaLio.Documents
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Holders;
    using MinoTia;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.Freifragen;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;
    using GarlaLio.Presentation.Converters;

    public partial class EinzelfallPruefungBasicPage
    {
        /// <summary>
        /// The setter does more than store the value. It retitles the tab and the page header,
        /// switches the method-description panels and recomputes the result group. The order
        /// matters: UpdateCheckResult runs last so it sees the panel state just set.
        /// </summary>
        public bool IsDurchfuhrungEinzelfallPruefung
        {
            get { return this._isDurchfuhrungEinzelfallPruefung; }
            set
            {
                this._isDurchfuhrungEinzelfallPruefung = value;
                // The main page may be null here. It is passed on unchecked, so FindTabItem must
                // tolerate a null host.
                var pmb = InstanceHolder0153.GetMainPage(this) as PrueffeldMainBasicPage;
                var tabItem = SingletonSlot54.FindTabItem(pmb, this);
                if (tabItem != null)
                {
                    // The tab header and the page header use the same converter and culture, so
                    // the two titles always agree for a given value.
                    var converter = new SchwerpunktpositionToTabNameConverter();
                    PanelLocator.SetHeader(tabItem, converter.Convert(this._isDurchfuhrungEinzelfallPruefung, typeof(string), string.Empty, BackupScheduler.GetCulture()));
                }

                var pageHeader = UIHelper.FindLogicalChildren<PrueffeldPageHeader>(this).FirstOrDefault();
                if (pageHeader != null)
                {
                    // The header text block is found only by name. If the element is renamed in
                    // the markup, the title silently stops updating.
                    var headerText = UIHelper.FindLogicalChildren<TextBlock>(pageHeader).FirstOrDefault(x => x.Name == StringPool.ReadPackedString(542100));
                    if (headerText != null)
                    {
                        var converter = new SchwerpunktpositionToTabNameConverter();
                        headerText.Text = (string)converter.Convert(this._isDurchfuhrungEinzelfallPruefung, typeof(string), string.Empty, BackupScheduler.GetCulture());
                    }
                }

                this.ChangeVisibilityOfMethodDescription(this._isDurchfuhrungEinzelfallPruefung);
                // It is called without a status, so the high-risk state is re-derived from the
                // risk pages rather than taken from this flag.
                this.UpdateCheckResult();
            }
        }

        /// <summary>
        /// Shows or hides the result group. When status is given, it wins outright. When status is
        /// null, the state is derived from the risk pages, unless Ember2 is active, in which case
        /// the embedded default stands.
        /// </summary>
        private void UpdateCheckResult(bool? status = null)
        {
            var hasHighRiskValue = EmbeddedData.ReadInt32(57084) != 0;

            if (status == null)
            {
                if (!Ember2.IsActive(this))
                {
                    var pmb = InstanceHolder0153.GetMainPage(this) as PrueffeldMainBasicPage;
                    if (pmb != null)
                    {
                        var ihrpb = InstanceHolder05811.GetRiskControl(pmb) as InhaerentesRisikoPage;
                        if (ihrpb != null)
                        {
                            // Stage one looks in the inherent-risk page for the named group that
                            // is active. If that group is found, the default is replaced by
                            // whether its named checkbox is checked.
                            var ihrGroup = UIHelper.FindLogicalChildren<SynGroupBox>(ihrpb)
                                .FirstOrDefault(x =>
                                {
                                    if (x.Name == StringPool.ReadPackedString(542151))
                                    {
                                        return VisibleCheck.IsVisible(x);
                                    }

                                    return EmbeddedData.ReadInt32(125360) != 0;
                                });
                            if (ihrGroup != null)
                            {
                                hasHighRiskValue = UIHelper.FindLogicalChildren<SynRadioCheckBox>(ihrGroup)
                                    .Any(x =>
                                    {
                                        if (x.Name == StringPool.ReadPackedString(280004))
                                        {
                                            return x.IsChecked;
                                        }

                                        return EmbeddedData.ReadInt32(125364) != 0;
                                    });
                            }
                        }

                        // Stage two runs only while stage one says high risk. In that case the
                        // error-risk page can still overwrite the value, so both pages must agree
                        // for the group to show.
                        if (hasHighRiskValue)
                        {
                            var ahrpb = InstanceHolder1327.GetFehlerrisikoControl(pmb) as FehlerrisikoRisikoPage;
                            if (ahrpb != null)
                            {
                                hasHighRiskValue = UIHelper.FindLogicalChildren<SynRadioCheckBox>(ahrpb)
                                    .Any(x =>
                                    {
                                        if (object.Equals(x.Name, StringPool.ReadPackedString(242093)))
                                        {
                                            if (x.IsChecked)
                                            {
                                                return VisibleCheck.IsVisible(x);
                                            }
                                        }

                                        return EmbeddedData.ReadInt32(125368) != 0;
                                    });
                            }
                        }
                    }
                }
            }
            else
            {
                hasHighRiskValue = (bool)status;
            }

            // If no matching group exists, nothing changes. The computed value is simply dropped.
            var resultGroup = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542192)));
            if (resultGroup != null)
            {
                resultGroup.Visibility = VisibleOrCollapsed.ToVisibility(hasHighRiskValue);
            }
        }

        /// <summary>
        /// Sets the four description panels. It starts from an embedded default for the tab's
        /// visibility and overrides it only when a tab with the matching header is visible and
        /// available.
        /// </summary>
        private void ChangeVisibilityOfMethodDescription(bool isDurchfuhrung)
        {
            var isTabVisible = EmbeddedData.ReadInt32(57088) != 0;
            var pmb = InstanceHolder0153.GetMainPage(this) as PrueffeldMainBasicPage;
            if (InstanceHolder262.GetTabControl(pmb) != null)
            {
                var tabItem = ((IEnumerable)ItemsControlItems.GetItems(InstanceHolder262.GetTabControl(pmb)))
                    .OfType<TabItem>()
                    .FirstOrDefault(x =>
                    {
                        if (object.Equals(ObjectText.Get(HeaderReader.GetHeader(x)), StringPool.ReadPackedString(542263)))
                        {
                            if (x.Visibility == Visibility.Visible)
                            {
                                return ElementEnabledReader.IsEnabled(x);
                            }
                        }

                        return EmbeddedData.ReadInt32(125372) != 0;
                    });
                if (tabItem != null)
                {
                    isTabVisible = EmbeddedData.ReadInt32(57092) != 0;
                }
            }

            var description = UIHelper.FindLogicalChildren<PrueffeldEinzelfallPruefungPageDescription>(this).FirstOrDefault();
            if (description != null)
            {
                var firstPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542288)));
                var secondPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542319)));
                var thirdPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542366)));
                var fourthPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542391)));
                // All four panels must be found. If any one is missing, none are touched.
                if (firstPanel != null && secondPanel != null && thirdPanel != null && fourthPanel != null)
                {
                    // In the Durchfuehrung branch the first two panels follow the risk pages and
                    // the last two get fixed values. Otherwise the second panel is left as it was.
                    if (isDurchfuhrung)
                    {
                        this.UpdateRiskPanels(firstPanel, secondPanel);
                        thirdPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57096);
                        fourthPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57100);
                        return;
                    }

                    firstPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57104);
                    if (isTabVisible)
                    {
                        thirdPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57108);
                        fourthPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57112);
                        return;
                    }

                    thirdPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57116);
                    fourthPanel.Visibility = (Visibility)EmbeddedData.ReadInt32(57120);
                }
            }
        }

        /// <summary>
        /// hasRisk is overwritten when either check on the inherent-risk page holds. A missing main
        /// page or risk page keeps the default.
        /// </summary>
        private void UpdateRiskPanels(StackPanel firstPanel, StackPanel secondPanel)
        {
            var hasRisk = EmbeddedData.ReadInt32(57124) != 0;
            var pmb = InstanceHolder0153.GetMainPage(this) as PrueffeldMainBasicPage;
            if (pmb != null)
            {
                var riskPage = InstanceHolder05811.GetRiskControl(pmb) as InhaerentesRisikoPage;
                if (riskPage != null)
                {
                    if (SingletonHolder104.Check(riskPage) || StaticHolder0264.Check(riskPage))
                    {
                        hasRisk = EmbeddedData.ReadInt32(57128) != 0;
                    }
                }
            }

            if (firstPanel != null)
            {
                // The first panel is shown when hasRisk equals the flag. The second is shown
                // exactly when hasRisk is true, so under one flag setting the two panels move
                // together, and under the other they swap.
                firstPanel.Visibility = VisibleOrCollapsed.ToVisibility(hasRisk == (EmbeddedData.ReadInt32(57132) != 0));
            }

            if (secondPanel != null)
            {
                secondPanel.Visibility = VisibleOrCollapsed.ToVisibility(hasRisk);
            }
        }

        /// <summary>
        /// Each stored selection starts from an embedded default and is then overridden by the
        /// page's document values. A value that is null or not a bool leaves the last setting
        /// untouched. One key can match several patterns and set several selections.
        /// </summary>
        private void ReadSelectedAreas(PrueffeldMainBasicPage pmb, ref bool firstArea, ref bool secondArea, ref bool thirdArea, ref bool fourthArea)
        {
            var page = HolderPair49.GetPage(pmb);
            var firstSelected = EmbeddedData.ReadInt32(57364) != 0;
            var secondSelected = EmbeddedData.ReadInt32(57368) != 0;
            var thirdSelected = EmbeddedData.ReadInt32(57372) != 0;
            var fourthSelected = EmbeddedData.ReadInt32(57376) != 0;
            var values = ((IEnumerable<WpDocumentValue>)StaticHolder0592.GetDocument(page).documentValues)
                .Where(x =>
                {
                    // Only values whose key matches and that belong to this page's name are
                    // considered.
                    if (TextStartsWith.StartsWith(DocumentValuePersistenceId.GetPersistenceId(x), StringPool.ReadPackedString(244351)))
                    {
                        return StaticHolder0735.GetPageName(x) == PairHolder050.GetPageName(page);
                    }

                    return EmbeddedData.ReadInt32(125520) != 0;
                });
            foreach (var value in values)
            {
                var isSelected = EmbeddedData.ReadInt32(57380) != 0;
                if (DocumentValueText.GetControlValue(value) != null)
                {
                    if (bool.TryParse(DocumentValueText.GetControlValue(value), out isSelected))
                    {
                        if (StringEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(241962)))
                        {
                            firstSelected = isSelected;
                        }

                        if (StringEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(241977)))
                        {
                            secondSelected = isSelected;
                        }

                        if (StringEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(241992)))
                        {
                            thirdSelected = isSelected;
                        }

                        if (StringEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(242025)))
                        {
                            fourthSelected = isSelected;
                        }
                    }
                }
            }

            // An area is only ever forced to the embedded value when its selection is off.
            // Otherwise the caller's ref value passes through unchanged.
            if (!firstSelected)
            {
                firstArea = EmbeddedData.ReadInt32(57384) != 0;
            }

            if (!secondSelected)
            {
                secondArea = EmbeddedData.ReadInt32(57388) != 0;
            }

            if (!thirdSelected)
            {
                thirdArea = EmbeddedData.ReadInt32(57392) != 0;
            }

            if (!fourthSelected)
            {
                fourthArea = EmbeddedData.ReadInt32(57396) != 0;
            }
        }

        /// <summary>
        /// When the setting is enabled and Ember2 is inactive, the result state is re-derived from
        /// the risk pages. Otherwise it follows isMandatory compared against the flag.
        /// </summary>
        protected void EnableGuVPositions(bool isChecked, bool isMandatory)
        {
            if (isChecked && isMandatory)
            {
                HolderPair138.Apply(this, EmbeddedData.ReadInt32(57404) != 0);
            }

            if (InstanceHolder07211.IsEnabled(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext())) && !Ember2.IsActive(this))
            {
                this.UpdateCheckResult();
                return;
            }

            this.UpdateCheckResult(isMandatory == (EmbeddedData.ReadInt32(57408) != 0));
        }

        /// <summary>
        /// Sets the visibility of the three result elements, then stores the page value into the
        /// signature. The signature write always runs last, after the visibility changes.
        /// </summary>
        protected void CheckResult()
        {
            if (RadioCheckBoxScan.AnyChecked(this))
            {
                if (ConnectionPool.Get(this) != null)
                {
                    ConnectionPool.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57424);
                }

                if (SecondElementLocator.Get(this) != null)
                {
                    SecondElementLocator.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57428);
                }

                // In extended mode the third element depends on whether either findings box is
                // checked.
                if (this.GetResultUnwesentlicheFeststellungen.IsChecked || this.GetResultWesentlicheFeststellungen.IsChecked)
                {
                    ThirdElementLocator.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57432);
                }
                else
                {
                    ThirdElementLocator.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57436);
                }
            }
            else
            {
                ConnectionPool.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57440);
                SecondElementLocator.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57444);
                ThirdElementLocator.Get(this).Visibility = (Visibility)EmbeddedData.ReadInt32(57448);
            }

            SignatureFinishSetter.SetCanBeFinished(Holder0034.GetSignature(this), PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// A group counts as unanswered only when its text check passes and no checkbox in the
        /// selected grid column is checked. The column chosen depends on StaticHolder0542 and on
        /// the group text.
        /// </summary>
        private bool HasAnswer(SynGroupBox sender)
        {
            var result = EmbeddedData.ReadInt32(57480) != 0;
            var checkResult = EmbeddedData.ReadInt32(57484) != 0;
            if (StringEquality.AreEqual(GroupBoxTextReader.GetText(sender), StringPool.ReadPackedString(242698)))
            {
                // The text box is located by its grid column. If the layout columns change, the
                // lookup returns null and checkResult keeps its default.
                var richTextBoxGrid = UIHelper.FindLogicalChildren<Border>(sender)
                    .FirstOrDefault(x => (int)x.GetValue(Grid.ColumnProperty) == EmbeddedData.ReadInt32(125428));
                if (richTextBoxGrid != null)
                {
                    var richTextBox = UIHelper.FindLogicalChildren<SynRichTextBox>(richTextBoxGrid).FirstOrDefault();
                    if (richTextBox != null)
                    {
                        if (RichTextEmptyCheck.IsEmpty(richTextBox))
                        {
                            checkResult = EmbeddedData.ReadInt32(57488) != 0;
                        }
                    }
                }
            }

            if (checkResult)
            {
                Border border;
                if (StaticHolder0542.Check(this) && !StringEquality.AreEqual(GroupBoxTextReader.GetText(sender), StringPool.ReadPackedString(242698)))
                {
                    border = UIHelper.FindLogicalChildren<Border>(sender).FirstOrDefault(x => (int)x.GetValue(Grid.ColumnProperty) == EmbeddedData.ReadInt32(125432));
                }
                else
                {
                    border = UIHelper.FindLogicalChildren<Border>(sender).FirstOrDefault(x => (int)x.GetValue(Grid.ColumnProperty) == EmbeddedData.ReadInt32(125436));
                }

                if (border != null)
                {
                    if (!UIHelper.FindLogicalChildren<SynRadioCheckBox>(border).Any(x => x.IsChecked))
                    {
                        result = EmbeddedData.ReadInt32(57492) != 0;
                    }
                }
            }

            return result;
        }

        protected void PrueffeldEinzelfallPruefungErgebnis_MouseUp(object sender, MouseButtonEventArgs e)
        {
            FilterResolver.Refresh(this);
        }

        protected void PrueffeldEinzelfallPruefungFreifelder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ResultChangedRaiser.RaiseResultChangedEvent(this);
        }


        /// <summary>
        /// Visibility is applied only when both the group name and this page's own name match.
        /// Otherwise the group stays as it is.
        /// </summary>
        private void SetGroupVisibility(SynGroupBox group, string identifier, string questionPersistenceId, Visibility visibility)
        {
            if (group.Name == identifier)
            {
                if (PairHolder050.GetOwnPageName(this) == questionPersistenceId)
                {
                    group.Visibility = visibility;
                }
            }
        }
    }
}
