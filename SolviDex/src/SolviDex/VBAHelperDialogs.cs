/*
 * Shows a modeless cancel dialog that an Office macro polls, shows a grouping dialog that stores a
 * per-product on/off choice under the current user's registry, and answers platform checks with 1
 * or 0. ShowCancelDialog closes any earlier dialog, clears fCancel and shows a new form. The
 * form's button sets fCancel, and bCancel reports it. HideCancelDialog closes and drops the form.
 * The form is modeless, so a click reaches it only while the macro's thread pumps messages, for
 * example through DoEvents.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SolviDex
{
    /// <summary>
    /// The IVBAHelper members for Office macros: a modeless cancel dialog that the macro polls
    /// with bCancel while it calls DoEvents, the grouping option dialog and platform checks.
    /// Results are VBA-style numbers: 1 for yes, 0 for no.
    /// </summary>
    public partial class VBAHelper
    {
        /// <summary>
        /// One DWORD value per product name lives under this key in HKEY_CURRENT_USER.
        /// </summary>
        private const string kGroupingKey = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Grouping";

        private Form fCancelDialog;
        /// <summary>
        /// Only the dialog's button sets this, and only ShowCancelDialog clears it. bCancel
        /// therefore still returns 1 after HideCancelDialog until the next dialog is shown.
        /// </summary>
        private bool fCancel;

        [DllImport("dwmapi.dll")]
        private static extern int DwmIsCompositionEnabled(out bool enabled);

        public void ShowCancelDialog(string bstrTitle)
        {
            ShowCancelDialog(bstrTitle, true);
        }

        public void ShowCancelDialogNoCancel(string bstrTitle)
        {
            ShowCancelDialog(bstrTitle, false);
        }

        public long bCancel()
        {
            return fCancel ? 1 : 0;
        }

        public void HideCancelDialog()
        {
            if (fCancelDialog != null)
            {
                // Clearing the field after Close and Dispose makes a second call do nothing.
                fCancelDialog.Close();
                fCancelDialog.Dispose();
                fCancelDialog = null;
            }
        }

        public void DoEvents()
        {
            Application.DoEvents();
        }

        public long IsWindowsNT()
        {
            return (Environment.OSVersion.Platform == PlatformID.Win32NT) ? 1 : 0;
        }

        /// <summary>
        /// 1 on Windows Vista or later with desktop composition (Aero) on.
        /// </summary>
        public long GetIsVistaEaro()
        {
            // Desktop composition exists only from NT version 6 (Vista) on, so older or non-NT
            // systems return 0 without calling into dwmapi.
            if (IsWindowsNT() == 0 || Environment.OSVersion.Version.Major < 6)
                return 0;
            DwmIsCompositionEnabled(out bool enabled);
            return enabled ? 1 : 0;
        }

        /// <summary>
        /// Lets the user switch grouping on or off for the product; the choice is kept per product
        /// under CommonPreferences\Grouping.
        /// </summary>
        public void ShowGroupingOptionDialog(string bstrProduct)
        {
            // CreateSubKey opens the key or creates it, so the first run can read from it and
            // write to it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(kGroupingKey))
            using (var dialog = new Form())
            {
                // A missing value, or one that is not a DWORD, counts as off; a stored 1 starts
                // the box checked.
                var check = new CheckBox { Text = "グループ化する", AutoSize = true, Location = new Point(16, 16), Checked = (key.GetValue(bstrProduct) as int? ?? 0) != 0 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(16, 52) };
                var cancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(104, 52) };
                dialog.Text = bstrProduct;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ClientSize = new Size(200, 90);
                dialog.Controls.AddRange(new Control[] { check, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                // The choice is written only on OK, as DWORD 1 or 0; Cancel or closing the dialog
                // keeps the stored value.
                if (dialog.ShowDialog() == DialogResult.OK)
                    key.SetValue(bstrProduct, check.Checked ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        private void ShowCancelDialog(string title, bool canCancel)
        {
            // A second call replaces the open dialog instead of stacking another one.
            HideCancelDialog();
            fCancel = false;

            var label = new Label { Text = title, AutoSize = true, Location = new Point(16, 16) };
            // With canCancel false, the button is shown disabled, so bCancel stays 0.
            var cancel = new Button { Text = "キャンセル", Location = new Point(16, 48), Enabled = canCancel };
            cancel.Click += (sender, e) => fCancel = true;

            fCancelDialog = new Form
            {
                Text = title,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ControlBox = false,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(280, 88),
            };
            fCancelDialog.Controls.AddRange(new Control[] { label, cancel });
            // Esc presses the cancel button too.
            fCancelDialog.CancelButton = cancel;
            // Show returns at once; the single DoEvents lets the dialog paint before control
            // returns to the macro.
            fCancelDialog.Show();
            Application.DoEvents();
        }
    }
}
