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

    public class EinzelfallPruefungBasicPage : WpBasicPage
    {
        private bool _isFilteringActivated;
        private bool _hatNurAusweisUndVollstaendigkeit;
        private bool _isDurchfuhrungEinzelfallPruefung;

        public EinzelfallPruefungBasicPage()
        {
            // The three feature flags are read from embedded data before configuration runs, so
            // the property getters never return an unset value.
            this._isFilteringActivated = EmbeddedData.ReadInt32(57504) != 0;
            this._isDurchfuhrungEinzelfallPruefung = EmbeddedData.ReadInt32(57508) != 0;
            InstanceHolder11812.ApplyConfiguration(CounterToken.GetPageHost(this), InstanceHolder1353.GetPageOptions(this));
            LimitToken.Apply(this, EmbeddedData.ReadInt32(57512) != 0);
        }

        /// <summary>
        /// This is a plain backing-field property. Setting it triggers no UI refresh.
        /// </summary>
        public bool HatNurAusweisUndVollstaendigkeit
        {
            get { return this._hatNurAusweisUndVollstaendigkeit; }
            set { this._hatNurAusweisUndVollstaendigkeit = value; }
        }

        /// <summary>
        /// This is a plain backing-field property. Setting it does not re-filter the page.
        /// </summary>
        public bool IsFilteringActivated
        {
            get { return this._isFilteringActivated; }
            set { this._isFilteringActivated = value; }
        }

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
        /// This applies the same embedded flag to every free-field control on the page each time
        /// the page loads.
        /// </summary>
        public override void LoadPage()
        {
            PairHolder071.Prepare(this);
            var freifelds = UIHelper.FindLogicalChildren<FreifelderBasic>(this)
                .ToList();
            freifelds.ForEach(x =>
            {
                ExportSettings.Apply(x, EmbeddedData.ReadInt32(125344) != 0);
            });
        }

        /// <summary>
        /// Every subscription made here must be matched by the same filter in Dispose. If the two
        /// filters drift apart, handlers stay attached to disposed controls or are never removed.
        /// </summary>
        public override void InitPage()
        {
            SingletonHolder1033.Initialize(this);
            // The radio filter keeps a control when its name match equals the flag. Flipping the
            // flag selects the complementary set of controls.
            var radioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .Where(x => StaticHolder056.Matches(x.Name, StringPool.ReadPackedString(93890)) == (EmbeddedData.ReadInt32(125348) != 0))
                .ToList();

            radioButtons.ForEach(x =>
            {
                x.ValueChanged += this.CheckBox_ValueChanged;
            });

            // Filter rule: empty text yields one flag. Text matching the first pattern yields
            // another flag. Any other text is kept only if it matches the second pattern.
            var richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Where(x =>
                {
                    var text = InstanceHolder50.GetText(x);
                    if (!InstanceHolder1267.IsEmpty(text))
                    {
                        if (!StaticHolder056.Matches(text, StringPool.ReadPackedString(542125)))
                        {
                            return StaticHolder056.Matches(text, StringPool.ReadPackedString(542138));
                        }

                        return EmbeddedData.ReadInt32(125352) != 0;
                    }

                    return EmbeddedData.ReadInt32(125356) != 0;
                })
                .ToList();

            richTextBoxes.ForEach(x =>
            {
                x.PreviewLostKeyboardFocus += this.SynRichTextBox_PreviewLostKeyboardFocus;
            });

            // Every SynRadioCheckBox gets the risk handler, including those that already got
            // CheckBox_ValueChanged above. Both handlers then run on each change, in subscription
            // order.
            var checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList();

            checkBoxes.ForEach(x =>
            {
                x.ValueChanged += this.RiscCheckBox_ValueChanged;
            });

            if (this.GetResultReason != null)
            {
                // This is an anonymous lambda, so Dispose cannot unsubscribe it. It lives as long
                // as the reason box does. The value it computes is discarded; only the call's side
                // effect counts.
                this.GetResultReason.KeyUp += (_, __) => { Holder0764.GetPageValue(this); };
            }

            // Hints are loaded before the free fields are prepared, so the hint control is filled
            // before any free-field events can fire.
            this.LoadZusatzHinweise();
            var freifelds = UIHelper.FindLogicalChildren<PrueffeldEinzelfallPruefungFreifelderBasic>(this)
                .ToList();
            freifelds.ForEach(x =>
            {
                ServiceHolder051.Prepare(x);
            });

            // All free fields are prepared first and subscribed afterwards. Any change events
            // raised during Prepare therefore do not reach this page's handlers.
            freifelds.ForEach(x =>
            {
                x.QuestionTextChanged += this.OnQuestionTextChanged;
                x.QuestionVisibilityChanged += this.FreiFrage_QuestionVisibilityChanged;
            });

            // Activation comes last, once every handler is attached.
            TokenHolder.Activate(this);
        }

        /// <summary>
        /// This rebinds the question text boxes of a free field whose visibility changed. A null
        /// sender payload is ignored.
        /// </summary>
        private void FreiFrage_QuestionVisibilityChanged(FreifelderBasic sender, FreifelderVisibilityChangedEventArgs args)
        {
            if (args?.Freifelder == null)
            {
                return;
            }

            var richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(args.Freifelder)
                .Where(x => InstanceHolder0816.IsQuestionText(x))
                .ToList();
            foreach (var rich in richTextBoxes)
            {
                // The persistence id is composed of the document prefix, a fixed segment and the
                // box's own PersistenceIdProperty. Boxes without that property contribute a null
                // part.
                var persistenceId = InstanceHolder0797.Combine(
                    Vault.GetPrefix(Holder72.GetDocument(this)),
                    StringPool.ReadPackedString(1836),
                    (string)rich.GetValue(DocumentPersistenceManager.PersistenceIdProperty));
                SingletonHolder1255.Assign(rich, Holder1103.Resolve(this, persistenceId));
            }
        }

        private void OnQuestionTextChanged(FreifelderBasic sender, FreifelderRTBChanged args)
        {
            // The returned value is unused. The call is kept for its side effect on the page
            // value.
            var valueChanged = Holder0764.GetPageValue(this);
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
                                        return CheckedStateChecker.IsActive(x);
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
                                        if (StringContains.IsStringEqual(x.Name, StringPool.ReadPackedString(242093)))
                                        {
                                            if (x.IsChecked)
                                            {
                                                return CheckedStateChecker.IsActive(x);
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
            var resultGroup = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542192)));
            if (resultGroup != null)
            {
                resultGroup.Visibility = CartSession.ToVisibility(hasHighRiskValue);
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
                var tabItem = ((IEnumerable)InstanceHolder020.GetItems(InstanceHolder262.GetTabControl(pmb)))
                    .OfType<TabItem>()
                    .FirstOrDefault(x =>
                    {
                        if (InstanceHolder0607.Matches(SharedHolder0192.GetText(Holder16.GetHeader(x)), StringPool.ReadPackedString(542263)))
                        {
                            if (x.Visibility == Visibility.Visible)
                            {
                                return Holder0963.IsAvailable(x);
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
                var firstPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542288)));
                var secondPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542319)));
                var thirdPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542366)));
                var fourthPanel = UIHelper.FindLogicalChildren<StackPanel>(description).FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542391)));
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
                firstPanel.Visibility = CartSession.ToVisibility(hasRisk == (EmbeddedData.ReadInt32(57132) != 0));
            }

            if (secondPanel != null)
            {
                secondPanel.Visibility = CartSession.ToVisibility(hasRisk);
            }
        }

        private VorabeinschaetzungZusatzHinweise GetZusatzHinweise()
        {
            return UIHelper.FindLogicalChildren<VorabeinschaetzungZusatzHinweise>(this).FirstOrDefault();
        }

        /// <summary>
        /// This runs only when the current context has an audit strategy for this page's key. The
        /// database connection is opened and disposed on each call.
        /// </summary>
        private void LoadZusatzHinweise()
        {
            if (Holder0103.GetCurrentContext().HasAuditStrategy(SingletonHolder57.GetAuditKey(this)))
            {
                var hints = this.GetZusatzHinweise();
                if (hints != null)
                {
                    HinweiseHelper.SetState(hints, EmbeddedData.ReadInt32(57136) != 0);
                    using (WpSoftDatabase db = ComponentHolder48.Open(StaticHolder86.GetConnectionString(SingletonHolder0692.GetConnection(Holder0103.GetCurrentContext()))))
                    {
                        InstanceHolder1266.Load(db, SingletonHolder57.GetAuditKey(this));
                        AuditStrategyItem item = Holder0044.GetStrategyItem(db, SingletonHolder57.GetAuditKey(this));
                        // The hint text is set only when the stored item matches the entity.
                        // Otherwise the control keeps its previous text.
                        if (InstanceHolder0873.Matches(item, SharedHolder0322.Entity))
                        {
                            SingletonHolder88.SetText(hints, Slot036.GetText(item));
                        }
                    }
                }
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            FilterResolver.Refresh(this);
        }

        private void SynRichTextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is SynRichTextBox)
            {
                FilterResolver.Refresh(this);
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
                    if (ConditionalRiskCheck.Matches(InstanceHolder0849.GetKey(x), StringPool.ReadPackedString(244351)))
                    {
                        return StaticHolder0735.GetPageName(x) == PairHolder050.GetPageName(page);
                    }

                    return EmbeddedData.ReadInt32(125520) != 0;
                });
            foreach (var value in values)
            {
                var isSelected = EmbeddedData.ReadInt32(57380) != 0;
                if (Singleton76.GetValue(value) != null)
                {
                    if (bool.TryParse(Singleton76.GetValue(value), out isSelected))
                    {
                        if (StaticHolder056.Matches(InstanceHolder0849.GetKey(value), StringPool.ReadPackedString(241962)))
                        {
                            firstSelected = isSelected;
                        }

                        if (StaticHolder056.Matches(InstanceHolder0849.GetKey(value), StringPool.ReadPackedString(241977)))
                        {
                            secondSelected = isSelected;
                        }

                        if (StaticHolder056.Matches(InstanceHolder0849.GetKey(value), StringPool.ReadPackedString(241992)))
                        {
                            thirdSelected = isSelected;
                        }

                        if (StaticHolder056.Matches(InstanceHolder0849.GetKey(value), StringPool.ReadPackedString(242025)))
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

            if (InstanceHolder07211.IsEnabled(InstanceHolder893.GetSettings(Holder0103.GetCurrentContext())) && !Ember2.IsActive(this))
            {
                this.UpdateCheckResult();
                return;
            }

            this.UpdateCheckResult(isMandatory == (EmbeddedData.ReadInt32(57408) != 0));
        }

        /// <summary>
        /// Only keys containing the marker are handled. The key is cut at that index. If the box's
        /// group already holds text, the checkbox is reset and a message is shown.
        /// </summary>
        protected void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (sender is SynRadioCheckBox)
            {
                try
                {
                    var checkBox = (SynRadioCheckBox)sender;
                    var key = Holder1282.GetKey(checkBox);
                    var index = ServiceHolder034.IndexOf(key, StringPool.ReadPackedString(242438));
                    if (index != EmbeddedData.ReadInt32(57412))
                    {
                        var groupName = InstanceHolder11615.Combine(StringPool.ReadPackedString(242443), PageFactory.Cut(key, index));
                        var richTextBox = UIHelper.FindLogicalChildren<SynRichTextBox>(UIHelper.FindAncestor<SynGroupBox>(checkBox)).FirstOrDefault();
                        if (richTextBox != null)
                        {
                            if (InstanceHolder13112.HasText(richTextBox))
                            {
                                checkBox.IsChecked = EmbeddedData.ReadInt32(57416) != 0;
                                SynMessageBoxResult result = InstanceHolder13715.ShowMessage(
                                    StringPool.ReadPackedString(242458),
                                    StringPool.ReadPackedString(242594),
                                    InstanceHolder03113.GetButtons(),
                                    (SynMessageBoxIcons)EmbeddedData.ReadInt32(57420));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    InstanceHolder12712.Log(StringPool.ReadPackedString(242647));
                }
            }
        }

        /// <summary>
        /// Sets the visibility of the three result elements, then stores the page value into the
        /// signature. The signature write always runs last, after the visibility changes.
        /// </summary>
        protected void CheckResult()
        {
            if (StaticHolder086.IsExtended(this))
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

            GridStore.SetSignatureValue(Holder0034.GetSignature(this), Holder0764.GetPageValue(this));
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
            if (StaticHolder056.Matches(GroupBoxTextReader.GetText(sender), StringPool.ReadPackedString(242698)))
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
                        if (InstanceHolder13112.HasText(richTextBox))
                        {
                            checkResult = EmbeddedData.ReadInt32(57488) != 0;
                        }
                    }
                }
            }

            if (checkResult)
            {
                Border border;
                if (StaticHolder0542.Check(this) && !StaticHolder056.Matches(GroupBoxTextReader.GetText(sender), StringPool.ReadPackedString(242698)))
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

        /// <summary>
        /// The signature's errors are reset first, so errors from an earlier check do not carry
        /// over. Each rule then adds its own message before validation.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            var hasErrors = Holder0034.GetSignature(this);
            InstanceHolder0955.ResetSignature(hasErrors);
            if (!StaticHolder086.IsExtended(this))
            {
                TooltipBinder.SetError(hasErrors, AuthTokens.GetMissingSignatureText());
            }

            // If none of the three outcome boxes is checked, the error "Keine Feststellungen" is
            // recorded.
            if (!this.GetResultKeineFeststellungen.IsChecked &&
                !this.GetResultUnwesentlicheFeststellungen.IsChecked &&
                !this.GetResultWesentlicheFeststellungen.IsChecked)
            {
                TooltipBinder.SetError(hasErrors, "Keine Feststellungen");
            }

            if (this.GetResultUnwesentlicheFeststellungen.IsChecked || this.GetResultWesentlicheFeststellungen.IsChecked)
            {
                if (InstanceHolder13112.HasText(this.GetResultReason))
                {
                    TooltipBinder.SetError(hasErrors, "Gründe für das Vorliegen von Feststellungen");
                }
            }

            return InstanceHolder0779.ValidateSignedPage(this, hasErrors, EmbeddedData.ReadInt32(57496) != 0);
        }

        protected void PrueffeldEinzelfallPruefungErgebnis_MouseUp(object sender, MouseButtonEventArgs e)
        {
            FilterResolver.Refresh(this);
        }

        protected void PrueffeldEinzelfallPruefungFreifelder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TokenHolder.Activate(this);
        }

        public override void Dispose()
        {
            var radioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .Where(x => StaticHolder056.Matches(x.Name, StringPool.ReadPackedString(93890)) == (EmbeddedData.ReadInt32(125440) != 0))
                .ToList();

            radioButtons.ForEach(x =>
            {
                x.ValueChanged -= this.CheckBox_ValueChanged;
            });

            var richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Where(x =>
                {
                    var text = InstanceHolder50.GetText(x);
                    if (!InstanceHolder1267.IsEmpty(text))
                    {
                        if (!StaticHolder056.Matches(text, StringPool.ReadPackedString(542125)))
                        {
                            return StaticHolder056.Matches(text, StringPool.ReadPackedString(542138));
                        }

                        return EmbeddedData.ReadInt32(125444) != 0;
                    }

                    return EmbeddedData.ReadInt32(125448) != 0;
                })
                .ToList();
            richTextBoxes.ForEach(x =>
            {
                x.PreviewLostKeyboardFocus -= this.SynRichTextBox_PreviewLostKeyboardFocus;
            });

            var checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList();
            checkBoxes.ForEach(x =>
            {
                x.ValueChanged -= this.RiscCheckBox_ValueChanged;
            });

            SingletonHolder006.Release(this);
        }

        /// <summary>
        /// Each of these getters walks the logical tree on every access. Callers that use one
        /// repeatedly should keep a local copy.
        /// </summary>
        public StackPanel GetGeneralContent => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542568));

        public StackPanel GetRiskBasedContent => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542599));

        public StackPanel GetZusaetzlichePruefungserweiterungTeil1 => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542632));

        public StackPanel GetZusaetzlichePruefungserweiterungTeil2 => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542711));

        public TextBlock GetReportDocumentTitle => UIHelper.FindLogicalChildren<TextBlock>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(540640));

        public SynGroupBox GetNotEvaluatedBox => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(83010));

        public SynGroupBox GetResultBox => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(82991));

        public SynGroupBox GetResultBoxBewertung => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542790));

        public SynGroupBox GetTableHeaderSelected => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542463));

        public WpSpacer GetGuVSpacer => UIHelper.FindLogicalChildren<WpSpacer>(this)
                .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542827));

        /// <summary>
        /// The getter falls back to an embedded flag when the checkbox is absent. The setter does
        /// nothing in that case.
        /// </summary>
        public bool IsPruefungserweiterungChecked
        {
            get
            {
                var teilergebnisCheckbox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                    .FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542151)));
                if (teilergebnisCheckbox != null)
                {
                    return teilergebnisCheckbox.IsChecked;
                }

                return EmbeddedData.ReadInt32(57500) != 0;
            }

            set
            {
                var teilergebnisCheckbox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                    .FirstOrDefault(x => InstanceHolder0607.Matches(x.Name, StringPool.ReadPackedString(542151)));
                if (teilergebnisCheckbox != null)
                {
                    teilergebnisCheckbox.IsChecked = value;
                }
            }
        }

        public WpSpacer GetResultSpacer => UIHelper.FindLogicalChildren<WpSpacer>(this)
                .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542846));

        public SynRadioCheckBox GetResultUnwesentlicheFeststellungen =>
            ServiceHolder077.FindCheckBox(this, StringPool.ReadPackedString(242871));

        public SynRadioCheckBox GetResultWesentlicheFeststellungen =>
            ServiceHolder077.FindCheckBox(this, StringPool.ReadPackedString(242938));

        public SynRadioCheckBox GetResultKeineFeststellungen =>
            ServiceHolder077.FindCheckBox(this, StringPool.ReadPackedString(243001));

        public SynRichTextBox GetResultReason => UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542871));

        /// <summary>
        /// Gets the check box by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The first check box with the given name, or null.</returns>
        protected SynRadioCheckBox getCheckBoxByName(string name)
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .FirstOrDefault(control => control.Name == name);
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
