using System;
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Models;

namespace GarlaLio.Documents
{
    public partial class IDWVeroeffentlichungenPage
    {
        /// <summary>
        /// Whether a box's value is ignored because its mark comes from the client's master data
        /// (set on every box of a pre-marked group). Nothing in this build reads it.
        /// </summary>
        public static readonly DependencyProperty IgnoreValueProperty = DependencyProperty.RegisterAttached(
            "IgnoreValue", typeof(bool), typeof(IDWVeroeffentlichungenPage), new PropertyMetadata(false));

        /// <summary>The customisation "move through the page by keyboard"; nothing in this build sets it.</summary>
        private bool UseKeyboard { get; set; }

        /// <summary>The client is a commercial partnership: of the legal forms the client holds, GmbH &amp; Co. KG.</summary>
        private bool IsPersonenhandelsgesellschaft => WpSingleton.Instance.CurrentMandant?.RechtsformGmbhCoKg == true;

        /// <summary>The client is a group (its group flag).</summary>
        private bool IsKonzern => WpSingleton.Instance.CurrentMandant?.IsKonzern == true;

        /// <summary>The client's lookups in the program's database.</summary>
        private static class DataAccessHelper
        {
            public static string SQLServerIDWConnectString => WpSingleton.Instance.BuildCurrentConnectionString();

            public static class Mandant
            {
                /// <summary>Whether the client's key names a client row of the database.</summary>
                public static bool IsMandantPKValid(string connectionString, Guid mandantId)
                {
                    using (var db = new WpSoftDatabase(connectionString))
                    {
                        return db.Mandants.Any(m => m.Id == mandantId);
                    }
                }

                /// <summary>The size class of the opened statement, when it belongs to the client.</summary>
                public static string GetGroessenKlasse(string connectionString, Guid mandantId)
                {
                    var current = WpSingleton.Instance.CurrentJahresabschluss;
                    using (var db = new WpSoftDatabase(connectionString))
                    {
                        return db.Jahresabschlusses.Where(j => j.Id == current.Id && j.MandantId == mandantId)
                            .Select(j => j.GroessenKlasse).FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>The page's texts come from the numbered text table, which is not part of this build.</summary>
        private static class Translations
        {
            public static string T(string key) => WPLocalizer.S(key);
        }

        private static class Loc
        {
            public const string k_txt_0_you_must_first_select_a_client_before_you_can_create_documentation = nameof(k_txt_0_you_must_first_select_a_client_before_you_can_create_documentation);
            public const string k_txt_information = nameof(k_txt_information);
            public const string k_txt_2_errors_in_the_punch_through_4_ = nameof(k_txt_2_errors_in_the_punch_through_4_);
            public const string k_erika_muster__KMO_oder_AG = nameof(k_erika_muster__KMO_oder_AG);
            public const string k_txt_0_specification_for_ = nameof(k_txt_0_specification_for_);
            public const string k_txt_0_are_missing = nameof(k_txt_0_are_missing);
            public const string k_txt_0_there_is_no_specification = nameof(k_txt_0_there_is_no_specification);
            public const string k_txt_0_specification_for = nameof(k_txt_0_specification_for);
            public const string k_txt_1_error = nameof(k_txt_1_error);
        }

        /// <summary>Whether the page's questions are answered: each group box has a ticked box.</summary>
        private static class CheckCanBeFinishedHelper
        {
            /// <summary>Every group box is answered and, with <paramref name="withOpenTasks"/>, the signature lists no open task.</summary>
            public static bool CheckAll(WpBasicPage page, Helpers.WpDocumentSignature.WpDocumentSignature signature, bool withOpenTasks)
            {
                return AllAnswered(page, false) && (!withOpenTasks || !signature.HasOpenTasks);
            }

            /// <summary>Every visible group box is answered.</summary>
            public static bool CheckAllVisible(WpBasicPage page)
            {
                return AllAnswered(page, true);
            }

            private static bool AllAnswered(WpBasicPage page, bool visibleOnly)
            {
                return UIHelper.FindLogicalChildren<SynGroupBox>(page)
                    .Where(g => !visibleOnly || g.Visibility == Visibility.Visible)
                    .All(g => UIHelper.FindLogicalChildren<SynRadioCheckBox>(g).Any(r => r.IsChecked));
            }
        }

        /// <summary>A finished page is read-only; its controls follow the page.</summary>
        private static class ValidationHelper
        {
            public static void MakeReadOnlyIfNecessary(WpBasicPage page)
            {
                page.IsEnabled = page.ForcePageControlsAreEditable || !page.IsPageFinished;
            }

            // A group box is enabled with its page: there is nothing more to make editable.
            public static void MakeEditableIfNecessary(FrameworkElement element)
            {
            }
        }
    }
}
