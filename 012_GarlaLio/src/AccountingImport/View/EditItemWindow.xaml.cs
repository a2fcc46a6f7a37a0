/*
 * Modal editor for a single account ItemViewModel. The constructor is private, so the editor is
 * reachable only through the static ShowCreateWindow and ShowEditWindow. The nested
 * EditItemWindowDataContext supplies OK and Cancel commands that set the window's ok flag and
 * close it, and after ShowDialog returns that flag decides whether the item's changes are saved or
 * discarded. OK is enabled only for an unsaved, valid item, and its state is re-raised whenever
 * the item's Number or Name changes. Return and Escape map onto these commands, and the window can
 * be dragged by its layout root.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Commands;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.View
{
    /// <summary>
    /// Interaktionslogik für EditItemWindow.xaml
    /// </summary>
    public partial class EditItemWindow : Window
    {
        private EditItemWindow()
        {
            InitializeComponent();

            InitializeMyComponents();
        }

        private void InitializeMyComponents()
        {
            //Focus name
            name.Focus();

            //Initialize Values on Load
            Loaded += delegate(Object sender, RoutedEventArgs e)
            {
                // Selecting the whole name on load lets typing replace the existing value at once.
                name.SelectAll();
            };

            KeyEventHandler KeyDownHandler = delegate(object sender, KeyEventArgs e) {
                EditItemWindowDataContext edi = DataContext as EditItemWindowDataContext;
                if (edi != null)
                {
                    if (e.Key == Key.Return)
                    {
                        // Return does nothing while OK cannot execute, so an item that is not both
                        // unsaved and valid cannot be accepted from the keyboard.
                        if (edi.OkCommand.CanExecute())
                        {
                            edi.OkCommand.Execute();
                        }
                    } else
                    if (e.Key == Key.Escape)
                    {
                        if (edi.CancelCommand.CanExecute())
                        {
                            edi.CancelCommand.Execute();
                        }
                        else
                        {
                            // When Cancel cannot run, Escape falls back to accepting through OK,
                            // which still requires the item to be unsaved and valid.
                            if (edi.OkCommand.CanExecute())
                            {
                                edi.OkCommand.Execute();
                            }
                        }
                    }
                }
            };
            AddHandler(KeyDownEvent, KeyDownHandler, handledEventsToo: true);

            // Ermöglicht das Verschieben des Fensters.
            LayoutRoot.MouseLeftButtonDown += delegate
            {
                DragMove();
            };
        }

        /// <returns>returns true, if something has changed, false otherwise</returns>
        public static bool ShowCreateWindow(ItemViewModel item)
        {
            // Creating differs from editing only in the title and in showing the editable number
            // field instead of the full number.
            return ShowEditWindow(item, false, "Neues Konto bearbeiten");
        }

        public static bool ShowEditWindow(ItemViewModel item, bool isKontoNummberReadOnly = true, string title = null)
        {
            var win = new EditItemWindow();

            if (title != null)
            {
                win.Title = title;
            }

            // Edit mode collapses the editable number and leaves fullNumber visible, and create
            // mode does the reverse.
            if (isKontoNummberReadOnly)
            {
                win.number.Visibility = Visibility.Collapsed;
            }
            else
            {
                win.fullNumber.Visibility = Visibility.Collapsed;
            }

            win.DataContext = new EditItemWindowDataContext(win, item);

            win.Owner = OwnerWindow; //this is set within the DataImportWindow constructor

            win.ShowDialog();

            // ok stays false unless OkCommand ran, so closing the dialog any other way counts as
            // cancel and calls CancelChanges.
            if (win.ok)
            {
                item.SaveChanges();
            }
            else
            {
                item.CancelChanges();
            }

            return win.ok;
        }
        
        /// <summary>
        /// Set by the data context's commands and read by ShowEditWindow after the modal dialog
        /// returns.
        /// </summary>
        private bool ok = false;

        public static Window OwnerWindow;

        class EditItemWindowDataContext
        {
            private readonly EditItemWindow window;

            private DelegateCommand cancelCommand;
            private DelegateCommand okCommand;
            private ItemViewModel item;

            public EditItemWindowDataContext(EditItemWindow window, ItemViewModel item)
            {
                this.window = window;
                Item = item;

                SubmitEvents();
            }


            public DelegateCommand OkCommand
            {
                get
                {
                    // The command is built once and cached, so RaiseCanExecuteChanged acts on the
                    // same instance that the key handler queries.
                    if (okCommand == null)
                    {
                        okCommand = new DelegateCommand(() =>
                        {
                            window.ok = true;
                            CloseWindow();
                        },
                        () =>
                        {
                            // valid and not a	 copy of an already existing account
                            return Item.IsUnsaved && Item.IsValid;
                        });
                    }
                    return okCommand;
                }
            }

            public DelegateCommand CancelCommand
            {
                get
                {
                    if (cancelCommand == null)
                    {
                        cancelCommand = new DelegateCommand(() =>
                        {
                            window.ok = false;
                            CloseWindow();
                        });
                    }
                    return cancelCommand;
                }
            }

            public ItemViewModel Item
            {
                get { return item; }
                set
                {
                    item = value;
                }
            }

            private void RaiseCommandCanExecute()
            {
                OkCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
            }

            /// <summary>
            /// Subscribes to the item so that edits to Number or Name re-evaluate the commands, and
            /// CloseWindow removes the subscription before closing.
            /// </summary>
            private void SubmitEvents()
            {
                if (Item != null)
                {
                    Item.PropertyChanged += OnItemPropertyChanged;
                }

                
            }
            private void ClearEvents()
            {
                if (Item != null)
                {
                    Item.PropertyChanged -= OnItemPropertyChanged;
                }
                
            }

            private void CloseWindow()
            {
                ClearEvents();
                window.Close();
            }

            private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "Number" || e.PropertyName == "Name")
                {
                    RaiseCommandCanExecute();
                }
            }
        }
    }
}
