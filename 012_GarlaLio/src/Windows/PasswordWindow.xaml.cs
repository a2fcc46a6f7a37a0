/*
 * Asks for a password and records in HasPermission whether it matched the expected value. OK reads
 * the typed text out of the secure box, compares it, warns on a mismatch and closes the dialog.
 * Cancel closes it with a false dialog result.
 */
using System.Windows;
using MinoTia;

namespace GarlaLio.Windows {
  public partial class PasswordWindow : Window {
    private bool _hasPermission;
    public PasswordWindow() {
      InitializeComponent();
      var focused = passwordBox.Focus();
    }

    /// <summary>
    /// False unless OK saw a matching password; Cancel leaves it false.
    /// </summary>
    public bool HasPermission => _hasPermission;

    private void Ok_Click(object sender, RoutedEventArgs e) {
      var ptr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(passwordBox.SecurePassword);
      var pass = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(ptr);
      // The match is ordinal and case-sensitive, and an empty entry counts as wrong.
      if (!string.IsNullOrEmpty(pass) && pass.Equals("<PASSWORD>")) {
        DialogResult = true;
        _hasPermission = true;
      } else {
        DialogResult = true;
        _hasPermission = false;

        SynMessageBox.Show($"The password you entered is wrong. Please try again with the password you received from Example Vendor Ltd.",
                           "Wrong password", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
      }

      // Closes the dialog on both outcomes, so the caller must check HasPermission instead of
      // relying on DialogResult alone.
      WindowHelper.CancelDialogAndClose(this);
    }

    private void Cancel_Click(object sender, RoutedEventArgs e) {
      DialogResult = false;
      WindowHelper.CancelDialogAndClose(this);
    }
  }
}
