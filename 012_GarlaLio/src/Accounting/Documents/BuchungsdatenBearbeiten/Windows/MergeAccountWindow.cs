using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows;

/// <summary>
/// Interaction logic for MergeAccountWindow.xaml
/// </summary>
public class MergeAccountWindow : BaseEditAccountWindow, IComponentConnector {
    private AccountInfo _mNewAccount;
    private ObservableCollection<AccountInfo> _mOldAccounts;
    internal MergeAccountWindow RootWindow;
    internal Grid ContentGrid;
    internal TextBox NameTextBox;
    internal Button OkButton;
    internal Button CancelButton;
    private bool _contentLoaded;

    public MergeAccountWindow(
        BuchungsdatenBearbeitenViewModel viewModel,
        WpDocAssignmentTreeItem newAccount,
        IList<WpDocAssignmentTreeItem> oldAccounts) {
        OldAccounts = [];
        foreach (var oldAccount in oldAccounts.OrderBy(item => item.Account.Number))
            OldAccounts.Add(new AccountInfo(viewModel, oldAccount));
        NewAccount = new AccountInfo(viewModel, newAccount);
        NewAccount.Value = oldAccounts.Sum(item => item.Account.Value);
        var accountNumber = oldAccounts.First().Account.Number;
        NewAccount.Name = accountNumber.ToString();
        InitializeComponent();
        Init(OkButton, CancelButton, viewModel, newAccount);
    }

    public AccountInfo NewAccount {
        get => _mNewAccount;
        set => _mNewAccount = value;
    }

    public ObservableCollection<AccountInfo> OldAccounts {
        get => _mOldAccounts;
        set => _mOldAccounts = value;
    }

    protected override bool GetIsValid() {
        return NewAccount.GetIsValid();
    }

    protected override void StoreValues(
        IList<WpDocAssignmentTreeItem> targetItems,
        BuchungsdatenBearbeitenViewModel viewModel) {
        var docAssignmentTreeItem = targetItems.Single();
        docAssignmentTreeItem.Assignment.Account = NewAccount.AccountVM.Account;
    }

    public static WpDocAssignmentTreeItem ShowMergeWindow(
        BuchungsdatenBearbeitenViewModel viewModel,
        WpDocAssignmentTreeItem target,
        IList<WpDocAssignmentTreeItem> oldAccounts) {
        var mergeAccountWindow = new MergeAccountWindow(viewModel, target, oldAccounts);
        var dialogResult = mergeAccountWindow.ShowDialog();
        return mergeAccountWindow.SavedItem;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
    public void InitializeComponent() {
        if (_contentLoaded)
            return;
        _contentLoaded = true;
        var resourceLocater = new Uri(
            "/WpSoft;component/accounting/documents/buchun" +
            "gsdatenbearbeiten/windows/mergeaccountwindow.xam" +
            "l",
            UriKind.Relative);
        Application.LoadComponent(this, resourceLocater);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
    internal Delegate CreateEventHandler(Type delegateType, string handler) {
        return Delegate.CreateDelegate(delegateType, this, handler);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
    void IComponentConnector.Connect(int connectionId, object target) {
        switch (connectionId) {
            case 1:
                RootWindow = (MergeAccountWindow)target;
                break;
            case 2:
                ContentGrid = (Grid)target;
                break;
            case 3:
                NameTextBox = (TextBox)target;
                break;
            case 4:
                OkButton = (Button)target;
                break;
            case 5:
                CancelButton = (Button)target;
                break;
            default:
                _contentLoaded = true;
                break;
        }
    }
}
