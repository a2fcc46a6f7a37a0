/*
 * Provides a generic base for edit dialogs over a list of items of type T. Callers pass the OK and
 * Cancel buttons, the view model and the targets to Init, and the handlers are wired only once, on
 * the first Loaded event. OK calls the subclass's StoreValues, publishes the items in SavedItems
 * and closes the window; Cancel just closes it. After each text change in an enabled text box, and
 * after each check box value change, GetIsValid runs again to set whether OK is enabled.
 * Subclasses override StoreValues and GetIsValid to supply the actual editing logic.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using MinoTia;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
    public abstract partial class BaseEditWindow<T> : Window
    {
        #region Fields
        private Button okButton;
        private Button cancelButton;
        protected BuchungsdatenBearbeitenViewModel viewModel;
        /// <summary>
        /// This stays null until OK is clicked, so null after closing means OK was not used.
        /// </summary>
        private IList<T> savedItems;
        protected IList<T> items;
        #endregion //Fields

        #region Constructors
        protected BaseEditWindow()
        { }
        #endregion //Constructors

        #region Properties
        public IList<T> SavedItems
        {
            get { return savedItems;}
            private set { savedItems = value; }
        }

        public T SavedItem
        {
            // SingleOrDefault throws if more than one item was saved, so use this only after the
            // single-target Init; an empty list gives default(T).
            get { return SavedItems == null ? default(T) : SavedItems.SingleOrDefault(); }
        }
        #endregion

        #region Methods
        public void Init (Button okButton, Button cancelButton, BuchungsdatenBearbeitenViewModel viewModel, T editTarget)
        {
            // A single target is wrapped in a one-element list so that both overloads share one
            // path.
            Init(okButton, cancelButton, viewModel, new List<T> { editTarget });
        }

        public void Init(Button okButton, Button cancelButton, BuchungsdatenBearbeitenViewModel viewModel, IList<T> editTargets)
        {
            this.okButton = okButton;
            this.cancelButton = cancelButton;
            items = editTargets;
            this.viewModel = viewModel;
            // Init must be called before the window loads; otherwise this handler is never
            // attached and the buttons stay unwired.
            Loaded += BaseEditWindow_Loaded;
        }

        void BaseEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
         // Unsubscribing keeps the buttons from being wired a second time if Loaded fires again.
         Loaded -= BaseEditWindow_Loaded;
            okButton.Click += (_sender, _e) =>
                                    {
                                       StoreValues(items, viewModel);
                                       SavedItems = items;
                                       Close();
                                    };
            // This sets the initial state from the unedited values, before any change event has
            // fired.
            okButton.IsEnabled = GetIsValid();
            cancelButton.Click += (_sender, _e) =>
                                    {
                                       Close();
                                    };
            // Only text boxes that are enabled at load time are watched; any enabled later never
            // trigger revalidation.
            var textBoxes = this.FindLogicalChildren<TextBox>().Where(x => x.IsEnabled).ToList();
            foreach (var textBox in textBoxes) {
               textBox.TextChanged += textBoxValidate;
            }
            var checkBoxes = this.FindLogicalChildren<SynRadioCheckBox>().ToList();
            foreach (var checkBox in checkBoxes) {
               checkBox.ValueChanged += CheckBoxValidate;
            }
            // Pressing the left button on the window's surface lets the user drag the window.
            MouseDown += (_sender, _e) =>
                                    {
                                       if (_e.LeftButton == MouseButtonState.Pressed)
                                          DragMove();
                                    };
        }

        private void CheckBoxValidate(object sender, RoutedPropertyChangedEventArgs<bool> routedPropertyChangedEventArgs) {
           okButton.IsEnabled = GetIsValid();
        }

        private void textBoxValidate(object sender, RoutedEventArgs e) {
           okButton.IsEnabled = GetIsValid();
        }


         /// <summary>
         /// Wird aufgerufen wenn der "Ok"-Button geklickt wurde
         /// </summary>
         protected virtual void StoreValues(IList<T> targetItems, BuchungsdatenBearbeitenViewModel viewModel) {}

         /// <summary>
         /// Wird aufgerufen um die Validität der Eingaben festzustellen
         /// </summary>
         protected virtual bool GetIsValid() {
            // By default everything is valid, so OK stays enabled unless a subclass overrides
            // this.
            return true;
         }

        #endregion //Methods

    }
}
