/*
 * Holds an editable snapshot of one account for a WPF edit dialog and reports validation errors
 * through IDataErrorInfo. The parameterized constructor copies name, number, full number and value
 * from the tree item's Account. Each setter raises a change notification only when the value
 * actually differs. Bindings ask the indexer for one property at a time, while GetIsValid runs the
 * same checks on Number and Name and stops at the first error. The Number check queries the view
 * model's repository, so ViewModel and AccountVM must both be set before any validation runs.
 */
using System;
using System.Collections.Generic;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.MVVM.ViewModel;
using System.ComponentModel;
using System.Linq;
using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;
using GarlaLio.Services;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows {
   public class AccountInfo : ViewModelBase, IDataErrorInfo {
      #region Fields
      private string number;
      private string fullNumber;
      private string name;
      private double value;
      private string indexString;
      #endregion
      #region Constructor
      public AccountInfo() {
      }

      /// <summary>
      /// Nothing in this class writes edits back to accountVM.Account, so the copied fields change
      /// only this object.
      /// </summary>
      public AccountInfo(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem accountVM) {
         ViewModel = viewModel;
         AccountVM = accountVM;
         Name = accountVM.Account.Name;
         // Number is kept as text, and GetNumberError parses it back and rejects anything that is
         // not an integer.
         Number = accountVM.Account.Number.ToString();
         FullNumber = accountVM.Account.FullNumber;
         Value = accountVM.Account.Value;
      }
      #endregion


      #region Properties

      public BuchungsdatenBearbeitenViewModel ViewModel { get; set; }

      public WpDocAssignmentTreeItem AccountVM { get; set; }

      public string Number {
         get { return number; }
         set {
            if (number != value) {
               number = value;
               this.RaisePropertyChanged(nameof(Number));
            }
         }
      }

      public string FullNumber {
         get { return fullNumber; }
         set {
            if (fullNumber != value) {
               fullNumber = value;
               this.RaisePropertyChanged(nameof(FullNumber));
            }
         }
      }
      public string Name {
         get { return name; }
         set {
            if (name != value) {
               name = value;
               this.RaisePropertyChanged(nameof(Name));
            }
         }
      }
      /// <summary>
      /// The one-based position label a split part shows; the split window sets it.
      /// </summary>
      public string IndexString {
         get { return indexString; }
         set {
            if (indexString != value) {
               indexString = value;
               this.RaisePropertyChanged(nameof(IndexString));
            }
         }
      }
      public double Value {
         get { return value; }
         set {
            // The field is written as this.value because the setter parameter has the same name;
            // assigning an equal double raises no notification.
            if (this.value != value) {
               this.value = value;
               this.RaisePropertyChanged(nameof(Value));
            }
         }
      }
      #endregion

      #region Methods
      public bool GetIsValid() {
         // Only Number and Name are checked, so FullNumber and Value never block saving.
         string[] myPropertyNames = { nameof(Number), nameof(Name) };
         foreach (var propertyName in myPropertyNames) {
            string error = ValidateProperty(propertyName);
            if (!string.IsNullOrEmpty(error))
               return false;
         }
         return true;
      }
      string ValidateProperty(string columnName) {
         string[] myPropertyNames = { nameof(Number), nameof(Name) };
         // Any other column name returns null, which IDataErrorInfo treats as no error.
         if (Array.IndexOf(myPropertyNames, columnName) < 0)
            return null;

         var error = string.Empty;
         switch (columnName) {
            case nameof(Number):
               error = GetNumberError();
               break;
            case nameof(Name):
               error = GetNameError();
               break;
         }
         return error;
      }
      #endregion //Methods

      #region IDataErrorInfo Members
      public string Error {
         // This always returns null, so every error is reported per property through the indexer.
         get { return null; }
      }

      public string this[string columnName] {
         get {
            return ValidateProperty(columnName);
         }
      }

      /// <summary>
      /// Rules in order: empty fails, then non-integer fails, then duplicates within the current
      /// year fail. The edited item's own Account is excluded, so keeping the unchanged
      /// number passes.
      /// </summary>
      private string GetNumberError() {
         if (string.IsNullOrEmpty(Number)) return "Bitte geben Sie eine \"Kontonummer ein!";
         int number;
         // TryParse rejects input such as "12a", and also values outside the int range; both get
         // the not-a-number message at the end.
         if (int.TryParse(Number, out number)) {
            // Needs ViewModel, AccountVM and the year for accounting set, so the parameterless constructor
            // cannot be validated.
            List<Account> existingAccounts = ViewModel.Repository.AllAccounts.Where(acc => acc != AccountVM.Account && acc.Number == number && acc.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id).ToList();
            string error = "Die Kontonummer wird bereits in einem anderen Konto verwendet. Bitte geben Sie eine noch nicht genutzte";
            // When the client has a Mitarbeiter_Nr, a duplicate counts only if it belongs to
            // another employee. Accounts with an empty EmployeeId, or one equal to
            // ActualMandant.Id, are tolerated. For example, an existing 1200 whose EmployeeId
            // equals the client Id lets 1200 pass.
            int? mitarbeiterNr = ViewModel.ActualMandant.Mitarbeiter_Nr;
            if (mitarbeiterNr.HasValue) {
               if (existingAccounts.Any((Account acc) => acc.EmployeeId != Guid.Empty && acc.EmployeeId != ViewModel.ActualMandant.Id)) return error;
            } else {
               // Without a Mitarbeiter_Nr, any other account in the same year that has this number
               // is a conflict.
               if (existingAccounts.Any<Account>()) return error;
            }
            return null;
         }
         return "Konten Nummern müssen Zahlen sein. Bitte geben Sie gültige Konten Nummer ein";
      }
      private string GetNameError() {
         // A whitespace-only name such as "  " fails, just like a null or empty one.
         if (string.IsNullOrEmpty(Name) || Name.Trim() == string.Empty) return "FullNumbers must be identical to Numbers";
         return null;
      }
      #endregion //IDataErrorInfo Members
   }
}
