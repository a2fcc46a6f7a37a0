/*
 * Builds a report page with a title and five section headings, each renamed through its own
 * context menu, and decides when the page is printed or its regions are shown. The constructor
 * wires each relay command before the menus that use it are built. LoadPage stores a non-empty
 * title in a process-wide dictionary keyed by page type, sets the tab header from it, and only
 * then fills empty texts with localized defaults. Small static helpers at the end supply the
 * switch, the tab lookup and the title store that the page reads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using CommonServiceLocator;
using Unity;
using MinoTia.Moveable;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage
{
    public partial class UserdefinedPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// Title command, bound only to the menu item on TitleGrid; the five fields below each
        /// serve one section group's menu.
        /// </summary>
        private readonly ICommand _editTitleCommand;
        private readonly ICommand _editSection1TitleCommand;
        private readonly ICommand _editSection2TitleCommand;
        private readonly ICommand _editSection3TitleCommand;
        private readonly ICommand _editSection4TitleCommand;
        private readonly ICommand _editSection5TitleCommand;

        /// <summary>
        /// A free chapter of the report: default texts under the page's name, no chapter number.
        /// The title and section commands are the page's own edits, in its context menus.
        /// </summary>
        public UserdefinedPage()
            : base("UserdefinedPage", null)
        {
            // InitializeComponent must run first so TitleGrid and the section groups exist. The
            // commands must be created before SetEditTitleContextMenu, which copies each field
            // into a MenuItem; building the menus earlier would bind null commands.
            InitializeComponent();
            _editTitleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditTitle);
            _editSection1TitleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditSection1Title);
            _editSection2TitleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditSection2Title);
            _editSection3TitleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditSection3Title);
            _editSection4TitleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditSection4Title);
            _editSection5TitleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditSection5Title);
            SetEditTitleContextMenu();
        }

        public override bool HasPageNumber => true;

        public override bool IsTabItemEnabled => true;

        /// <summary>
        /// When the global switch is off, or no rows are loaded, the page always prints. Otherwise
        /// it prints only if at least one row has Antwort Nein; with three rows answered Ja, or
        /// with an empty list, Any yields false and the page is skipped.
        /// </summary>
        public override bool CanBePrinted()
        {
            if (AppGlobal.AlleMusterberichtPagesAnzeigen)
            {
                if (_userdefinedRows != null)
                {
                    return _userdefinedRows.Any(x=>x.Antwort == JaNeinEnum.Nein);
                }
            }
            return true;
        }

        public override void LoadPage()
        {
            MusterberichtBasicPage.SetDefaultValue(this);
            // The title is saved before the default text is filled in below, so a first load with
            // an empty title stores nothing. On a later LoadPage the filled-in default is no
            // longer empty and is saved too.
            if (TitleTextBlock.Text.ReplaceEmptyByNull() != null)
            {
                AppData.MusterberichtRepository.SaveUserdefinedPageTitle(this,TitleTextBlock.Text);
            }
            // With no stored title for this page type the header becomes null.
            if (MusterberichtBasicPage.GetTabItem(this) != null)
            {
                MusterberichtBasicPage.GetTabItem(this).Header = AppData.MusterberichtRepository.UserdefinedPageTitle(this);
            }
            // Texts are checked with ReplaceEmptyByNull, so only a text it maps to null is
            // replaced with its default.
            if (TitleTextBlock.Text.ReplaceEmptyByNull() == null)
            {
                TitleTextBlock.Text = Language.Tx(450748);
            }
            // All five sections share one default text id, which is also the header of each
            // section's menu item.
            if (Section1Title.Text.ReplaceEmptyByNull() == null)
            {
                Section1Title.Text = Language.Tx(438944);
            }
            if (Section2Title.Text.ReplaceEmptyByNull() == null)
            {
                Section2Title.Text = Language.Tx(438944);
            }
            if (Section3Title.Text.ReplaceEmptyByNull() == null)
            {
                Section3Title.Text = Language.Tx(438944);
            }
            if (Section4Title.Text.ReplaceEmptyByNull() == null)
            {
                Section4Title.Text = Language.Tx(438944);
            }
            if (Section5Title.Text.ReplaceEmptyByNull() == null)
            {
                Section5Title.Text = Language.Tx(438944);
            }
        }

        /// <summary>
        /// Gives TitleGrid and each of the five section groups a new context menu with one item
        /// bound to the matching command. Calling it again replaces the menus rather than adding
        /// items.
        /// </summary>
        void SetEditTitleContextMenu()
        {
            TitleGrid.ContextMenu = new ContextMenu();
            ItemCollection menuItemCollection1 = TitleGrid.ContextMenu.Items;
            MenuItem menuItemChangeTextbox1 = new MenuItem();
            menuItemChangeTextbox1.Header = Language.Tx(443277);
            menuItemChangeTextbox1.Command = _editTitleCommand;
            int zz1 = menuItemCollection1.Add(menuItemChangeTextbox1);

            Section1Group.ContextMenu = new ContextMenu();
            ItemCollection menuItemCollection2 = Section1Group.ContextMenu.Items;
            MenuItem menuItemChangeTextbox2 = new MenuItem();
            menuItemChangeTextbox2.Header = Language.Tx(438944);
            menuItemChangeTextbox2.Command = _editSection1TitleCommand;
            int zz2 = menuItemCollection2.Add(menuItemChangeTextbox2);

            Section2Group.ContextMenu = new ContextMenu();
            ItemCollection menuItemCollection3 = Section2Group.ContextMenu.Items;
            MenuItem menuItemChangeTextbox3 = new MenuItem();
            menuItemChangeTextbox3.Header = Language.Tx(438944);
            menuItemChangeTextbox3.Command = _editSection2TitleCommand;
            menuItemCollection3.Add(menuItemChangeTextbox3);

            Section3Group.ContextMenu = new ContextMenu();
            ItemCollection menuItemCollection4 = Section3Group.ContextMenu.Items;
            MenuItem menuItemChangeTextbox4 = new MenuItem();
            menuItemChangeTextbox4.Header = Language.Tx(438944);
            menuItemChangeTextbox4.Command = _editSection3TitleCommand;
            int zz4 = menuItemCollection4.Add(menuItemChangeTextbox4);

            Section4Group.ContextMenu = new ContextMenu();
            ItemCollection menuItemCollection5 = Section4Group.ContextMenu.Items;
            MenuItem menuItemChangeTextbox5 = new MenuItem();
            menuItemChangeTextbox5.Header = Language.Tx(438944);
            menuItemChangeTextbox5.Command = _editSection4TitleCommand;
            int zz5 = menuItemCollection5.Add(menuItemChangeTextbox5);

            Section5Group.ContextMenu = new ContextMenu();
            ItemCollection menuItemCollection6 = Section5Group.ContextMenu.Items;
            MenuItem menuItemChangeTextbox6 = new MenuItem();
            menuItemChangeTextbox6.Header = Language.Tx(438944);
            menuItemChangeTextbox6.Command = _editSection5TitleCommand;
            menuItemCollection6.Add(menuItemChangeTextbox6);

        }

        /// <summary>
        /// Opens the title menu from code; the null check covers a menu that was never assigned or
        /// has been removed.
        /// </summary>
        public void ShowEditTitleContextMenu()
        {
            if (TitleGrid.ContextMenu != null)
            {
                TitleGrid.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Each of the five handlers passes its own heading block to EditSectionTitle.
        /// </summary>
        private void EditSection1Title()
        {
            EditSectionTitle(Section1Title);
        }

        private void EditSection2Title()
        {
            EditSectionTitle(Section2Title);
        }

        private void EditSection3Title()
        {
            EditSectionTitle(Section3Title);
        }

        private void EditSection4Title()
        {
            EditSectionTitle(Section4Title);
        }

        private void EditSection5Title()
        {
            EditSectionTitle(Section5Title);
        }

        /// <summary>
        /// Each step counts the visible rows whose Parent is one container and shows another region
        /// only when that count is above zero. For example, two visible rows under Section2Region
        /// make Section1ItemRegion Visible, and zero make it Collapsed.
        /// </summary>
        protected override void AfterHandleVisibilityOfUserdefinedRows()
        {
            int anzahl = _userdefinedRows.Where(x => x.Parent.Equals(Section1ItemRegion)).Count(x => x.IsVisible);
            Section1Region.Visibility = anzahl > 0 ? Visibility.Visible : Visibility.Collapsed;
            anzahl = _userdefinedRows.Where(x => x.Parent.Equals(Section2Region)).Count(x => x.IsVisible);
            Section1ItemRegion.Visibility = anzahl > 0 ? Visibility.Visible : Visibility.Collapsed;
            anzahl = _userdefinedRows.Where(x => x.Parent.Equals(Section3Region)).Count(x => x.IsVisible);
            Section2Region.Visibility = anzahl > 0 ? Visibility.Visible : Visibility.Collapsed;
            anzahl = _userdefinedRows.Where(x => x.Parent.Equals(ExtraRegion)).Count(x => x.IsVisible);
            Section3Region.Visibility = anzahl > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// Writes the shown documents of the page's text boxes back as their stored values.
        /// </summary>
        public void ForceAddRtfRichTextSection()
        {
            // Walks the logical tree of the page, so nested rich text boxes are included, and
            // writes each shown document back as bytes.
            foreach (MinoTia.SynRichTextBox richTextBox in MinoTia.UIHelper.FindLogicalChildren<MinoTia.SynRichTextBox>(this))
                MinoTia.SynRichTextBox.UpdateDocumentAsByte(richTextBox);
        }

        #endregion
    }

    /// <summary>
    /// Program switches the free chapter reads; nothing in this product sets them.
    /// </summary>
    internal static class AppGlobal
    {
        /// <summary>
        /// Defaults to false, in which case CanBePrinted returns true without looking at the rows.
        /// </summary>
        public static bool AlleMusterberichtPagesAnzeigen { get; set; }
    }

    /// <summary>
    /// The tab and default values of a free chapter page.
    /// </summary>
    internal static class MusterberichtBasicPage
    {
        /// <summary>
        /// The free chapters have no default values beyond the texts their LoadPage fills in.
        /// </summary>
        public static void SetDefaultValue(WpBasicPage page)
        {
        }

        /// <summary>
        /// The tab of the main page that holds the page (null outside a main page).
        /// </summary>
        public static TabItem GetTabItem(WpBasicPage page)
        {
            // ParentPage is null-checked, so a page outside a main page yields null, and callers
            // must test the result before setting Header.
            return page.ParentPage?.GetTabItemByPage(page);
        }
    }

    /// <summary>
    /// The stores the free chapter pages use.
    /// </summary>
    internal static class AppData
    {
        /// <summary>
        /// A single in-memory store created once and shared by every page; its titles are lost when
        /// the process ends.
        /// </summary>
        public static UserdefinedPageTitleRepository MusterberichtRepository { get; } = new UserdefinedPageTitleRepository();
    }

    /// <summary>
    /// The titles of the free chapters, by page type, for the tab headers of the running program.
    /// </summary>
    internal sealed class UserdefinedPageTitleRepository
    {
        /// <summary>
        /// Keyed by the page's full type name, not by instance, so all UserdefinedPage instances
        /// share one title.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> titles = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Overwrites any earlier entry; the last page of a type to save wins.
        /// </summary>
        public void SaveUserdefinedPageTitle(WpBasicPage page, string title)
        {
            titles[page.GetType().FullName] = title;
        }

        public string UserdefinedPageTitle(WpBasicPage page)
        {
            string title;
            // Returns null for a type that was never saved, so its tab header becomes null.
            return titles.TryGetValue(page.GetType().FullName, out title) ? title : null;
        }
    }
}
