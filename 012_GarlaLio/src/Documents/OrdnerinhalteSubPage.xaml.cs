/*
 * Shows the contents of one folder type as a tab sub page. InitPage reads the folder type from
 * ContextId, has a FolderGenerator build that type's folder controls into RightPanel, loads the
 * document values and hooks input handlers onto the text boxes it finds. PrePrint sets print types
 * for the personnel-document group boxes, and SavePage writes back the folders the generator holds
 * that are marked as modified. InitPage must run before SavePage, because SavePage uses the
 * generator that InitPage creates.
 */
using GalaSoft.MvvmLight.Command;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für OrdnerinhalteSubPage.xaml
    /// </summary>
    public partial class OrdnerinhalteSubPage : WpBasicPage
    {
        Ordnerinhalte.FolderGenerator _folderGenerator;
        const string AlphaNumericRegex = "^[a-zA-Z0-9]*$";
        Ordnerinhalte.FolderType _folderType;
        /// <summary>Set when a text box of the page takes input; nothing reads it.</summary>
        bool ReplacedInvalidCharacter { get; set; }

        public OrdnerinhalteSubPage()
        {
            InitializeComponent();

            AttachmentWindow.Visibility = Visibility.Collapsed;
        }

        protected override string AttachmentWindowPageDescriptionText => "LabelKorrespondenzUebersicht";

        protected override string AttachmentWindowQuestionDescriptionText => "LabelKorrespondenzUebersichtFrage";


        #region Init
        public override void InitPage()
        {
            base.InitPage();
            // The parse ignores case, and a ContextId that names no FolderType member makes
            // Enum.Parse throw.
            _folderType = (Ordnerinhalte.FolderType)Enum.Parse(typeof(Ordnerinhalte.FolderType), ContextId, true);
            // The resource key is the enum name with a prefix, for example Arbeitsordner gives
            // "LabelArbeitsordner".
            TitleText.Text = Models.Migrations.LocalizationManager.GetString("Label" + _folderType.ToString());
            _folderGenerator = new Ordnerinhalte.FolderGenerator();

            _folderGenerator.GenerateFolders(RightPanel, _folderType);

            // Personalunterlagen is the only type that gets no rich-text file drag-and-drop.
            if (_folderType == Ordnerinhalte.FolderType.Monatsrueckblick || _folderType == Ordnerinhalte.FolderType.Arbeitsordner)
            {
                _dmsRichtextBoxFileDropInitialized = true;
                DMSRichtextBoxFileDragDropMVVM.Init(this);
            }

            LoadDocumentValues();
            
            // This runs after GenerateFolders and LoadDocumentValues, so any text boxes added to
            // RightPanel are found and get the handlers too.
            UIHelper.FindLogicalChildren<TextBox>(this).ToList().ForEach(SetTextBoxTextInputValidationBehaviours);
        }

        void SetTextBoxTextInputValidationBehaviours(TextBox textBox)
        {
            textBox.PreviewTextInput += TextBox_PreviewTextInput;
            textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
        }
        #endregion Init

        #region TextBox Validation
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern also matches an empty string, so empty input sets the flag as well.
            bool stringIsAlphaNumeric = Regex.IsMatch(e.Text, AlphaNumericRegex);
            if (stringIsAlphaNumeric)
                ReplacedInvalidCharacter = true;
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool validKeyPressed = e.Key == System.Windows.Input.Key.Back || e.Key == Key.Delete || e.Key == Key.Space;
            // The modifier check uses equality, so Ctrl+Shift+V does not count as paste here.
            bool pasteKeysPressed = Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.V;

            if (validKeyPressed || pasteKeysPressed)
                ReplacedInvalidCharacter = true;
        }
        #endregion TextBox Validation

        #region PrePrintenabled
        public override void PrePrint()
        {

            if (string.Equals(Ordnerinhalte.FolderType.Personalunterlagen.ToString(), ContextId))
            {

                // This query is lazy and is evaluated again by FirstOrDefault, Skip and All, so
                // the logical tree is searched each time.
                IEnumerable<SynGroupBox> groupedPersonalTypes = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(c => string.Equals(c.Name, "grdPersonaltypes"));
                SynGroupBox personalTypesGroup = groupedPersonalTypes.FirstOrDefault();

                if(personalTypesGroup != null){
                    IEnumerable<SynGroupBox> restPersonalTypesGroup = groupedPersonalTypes.Skip(1);

                    // The first matching group gets only None when no check box is checked in any
                    // of the other groups. For example, if a second group has one checked box, the
                    // first group gets None | ChecklistEmployee.
                    if (restPersonalTypesGroup.All(group => UIHelper.FindLogicalChildren<SynRadioCheckBox>(group).All(checkBox => !checkBox.IsChecked)))
                        WpProperties.SetAdditionalPrintTypes(personalTypesGroup, GarlaLio.Converters.PrintType.None);
                    else
                        WpProperties.SetAdditionalPrintTypes(personalTypesGroup, GarlaLio.Converters.PrintType.None | GarlaLio.Converters.PrintType.ChecklistEmployee);
                }
            }
            
            base.PrePrint();
        }
        #endregion

        #region Save
        public override void SavePage()
        {
            WpSoftDatabase DB = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

            try
            {
                // Only Modified folders are passed to Save, so unchanged folders cause no write.
                DB.Save(_folderGenerator.CurrentWpFolders.Where(c => c.EntityState == GarlaLio.DataAccess.DataModels.Utils.EntityState.Modified).ToList());
            }
            finally
            {
                DB?.Dispose();
            }

            // If Save throws, the database is still disposed by the finally block, but
            // base.SavePage is not reached.
            base.SavePage();
        }
        #endregion
    }
}
