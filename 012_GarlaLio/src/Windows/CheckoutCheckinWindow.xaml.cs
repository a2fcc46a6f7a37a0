/*
 * Dialog for picking a Mandant and one of its Jahresabschluss records, either to check out from
 * the server database or to check in from the client database. The flag constructor stores the
 * mode and calls AdaptWindow, which picks the database context and title. It then loads the
 * Mandant list into mandantSelector. Each Mandant change in the selector fires
 * MandantSelectionChanged, which fills the statement list for the current mode. Ok_Click copies a
 * complete selection into SelectedMandant and SelectedJahresabschluss for the caller, who can also
 * read LockComment.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

using GarlaLio.Models.Entities;
using GarlaLio.Models;


namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für CheckoutCheckinWindow.xaml
    /// </summary>
    public partial class CheckoutCheckinWindow : Window
    {
        private readonly static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Properties/Attributes

        private Mandant selectedMandant = null;
        public Mandant SelectedMandant
        {
            get { return this.selectedMandant; }
            set { this.selectedMandant = value; }
        }
        private Jahresabschluss selectedJahresabschluss = null;
        public Jahresabschluss SelectedJahresabschluss
        {
            get { return this.selectedJahresabschluss; }
            set { this.selectedJahresabschluss = value; }
        }

        /// <summary>
        /// Only the flag constructor sets these; the parameterless constructor leaves both false,
        /// which means check-in mode.
        /// </summary>
        private readonly bool asTemplate = false;
        private readonly bool actsAsCheckout = false;
        /// <summary>
        /// Assigned in AdaptWindow and read only for its connection string when the Mandant list is
        /// loaded.
        /// </summary>
        private WpSoftDatabase db = null;

        #endregion

        #region Constructors

        public CheckoutCheckinWindow()
        {
            this.InitializeComponent();
            // Every selection change in the selector, including a cleared one, rebuilds the
            // statement list.
            this.mandantSelector.MandantChangedEventHandler += (sender, args) => { this.MandantSelectionChanged(args.Value); };
        }

        public CheckoutCheckinWindow(bool actsAsCheckout, bool checkoutAsTemplate)
            : this()
        {
            this.asTemplate = checkoutAsTemplate;
            this.actsAsCheckout = actsAsCheckout;
            // Must run before the query below, because it assigns this.db, whose connection string
            // the query uses.
            this.AdaptWindow();
            this.SelectedMandant = null;
            this.SelectedJahresabschluss = null;

            try
            {
                // A separate context is opened from the same connection string and disposed once
                // ToList has materialized the Mandants.
                using (var db = new WpSoftDatabase(this.db.ConnectionString))
                {
                    // In template mode only Mandants with at least one statement flagged
                    // IsUsedAsTemplate are offered.
                    var mandanten = (checkoutAsTemplate) ? db.AllMandants(true).Where(m => m.Jahresabschluesse.Any(ja => ja.IsUsedAsTemplate)) : db.AllMandants(true);
                    this.mandantSelector.MandantItems = mandanten.ToList();
                }
            }
            catch (Exception ex)
            {
                // Load failures are only logged; the window still opens, with an empty Mandant
                // list.
                if (logger.IsErrorEnabled)
                    logger.Error(ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lock controls start hidden. Only a non-template checkout shows them; the template case
        /// returns early with them still hidden.
        /// </summary>
        public void AdaptWindow()
        {
            this.lockLabel.Visibility = Visibility.Hidden;
            this.lockCommentBox.Visibility = Visibility.Hidden;

            if (this.actsAsCheckout)
            {
                this.db = WpSingleton.Instance.GetDbContext(Enums.ConnectionType.Server);
                if (this.asTemplate)
                {
                    this.Title = Translate.CheckoutCheckinWindowResources.TitleAdaptWindowCheckoutTemplate;
                    return;
                }
                this.Title = Translate.CheckoutCheckinWindowResources.TitleAdaptWindowCheckout;
                this.lockLabel.Visibility = Visibility.Visible;
                this.lockCommentBox.Visibility = Visibility.Visible;
            }
            else
            {
                this.db = WpSingleton.Instance.GetDbContext(Enums.ConnectionType.Client);
                this.Title = Translate.CheckoutCheckinWindowResources.TitleAdaptWindowCheckin;
            }
        }

        /// <summary>
        /// Returns an empty string, never null, when nothing was typed.
        /// </summary>
        public string LockComment
        {
            get
            {
                string lockComment = string.Empty;
                if (!string.IsNullOrEmpty(this.lockCommentBox.Text))
                    lockComment = this.lockCommentBox.Text;
                return lockComment;
            }
        }

        private void MandantSelectionChanged(Mandant ccSelectedMandant)
        {
            // A cleared Mandant also clears the statement list, so no stale statements stay
            // selectable.
            if (ccSelectedMandant is null)
            {
                this.mandantSelector.JahresabschlussItems = default(IEnumerable<Jahresabschluss>);
                return;
            }

            // Deleted statements and those without a Stichtag are dropped, newest Stichtag first.
            var jahresabschluesse = ccSelectedMandant.Jahresabschluesse
                .Where(jaValue => !jaValue.IsDeleted && jaValue.Stichtag.HasValue)
                .OrderByDescending(jaValue => jaValue.Stichtag);
            if (this.actsAsCheckout)
            {
                // Templates may come from any remaining statement, closed (frozen) or checked out
                // (locked); a normal checkout only offers open ones not yet checked out.
                if (this.asTemplate)
                    mandantSelector.JahresabschlussItems = jahresabschluesse.ToList();
                else
                    mandantSelector.JahresabschlussItems = jahresabschluesse.Where(jaValue => !jaValue.IsFreezed && !jaValue.IsLocked).ToList();
                return;
            }
            // Check-in offers only statements that are open and currently checked out (locked).
            mandantSelector.JahresabschlussItems = jahresabschluesse.Where(jaValue => !jaValue.IsFreezed && jaValue.IsLocked).ToList();
        }

        /// <summary>
        /// If either selection is missing, a message is shown and the dialog stays open; the
        /// Selected properties are written only when both are present.
        /// </summary>
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Mandant cMandant = this.mandantSelector.SelectedMandant;
            Jahresabschluss cJahresabschluss = this.mandantSelector.SelectedJahresabschluss;

            if (cMandant is null)
            {
                MinoTia.SynMessageBox.Show(Translate.CheckoutCheckinWindowResources.MissingMandantText, Translate.CheckoutCheckinWindowResources.MissingMandantCaption, MinoTia.SynMessageBoxButtons.OK, MinoTia.SynMessageBoxIcons.Error);
                return;
            }
            if (cJahresabschluss is null)
            {
                MinoTia.SynMessageBox.Show(Translate.CheckoutCheckinWindowResources.MissingJahresabschlussText, Translate.CheckoutCheckinWindowResources.MissingMandantCaption, MinoTia.SynMessageBoxButtons.OK, MinoTia.SynMessageBoxIcons.Question);
                return;
            }
            this.SelectedMandant = cMandant;
            this.SelectedJahresabschluss = cJahresabschluss;
            // Setting DialogResult to true makes the caller's ShowDialog return true.
            this.DialogResult = true;
            this.Close();
        }
        #endregion
    }
}
