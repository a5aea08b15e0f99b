/*
 * Builds at run time a window that encrypts CSV or TXT files, with one tab per file type and a
 * language picker. The constructor fills both tabs with the same set of controls through
 * AddFileControls. It then fills the language list from the saved settings and sets every text
 * through SetTexts. Each tab's button handlers capture that tab's own text boxes, file type and
 * key regex. Because of that, Encrypt gets everything as arguments and the form keeps no per-tab
 * fields. Changing the language saves the choice and sets the texts again across the whole control
 * tree.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObteLix.Properties;

namespace ObteLix
{
    public partial class EncryptionForm : Form
    {
        public EncryptionForm()
        {
            InitializeComponent();
            // Both tabs must exist before SetTexts runs, so that their generated labels and
            // buttons are given texts too.
            AddFileControls(csvTab, EncFileType.CSV, Utils.CsvEncRegex);
            AddFileControls(txtTab, EncFileType.TXT, Utils.TxtEncRegex);

            // The saved language replaces Utils.culture before the list is filled, so the loop
            // below can select the item that matches it.
            if (!string.IsNullOrEmpty(Settings.Default.UserLang))
            {
                Utils.culture = CultureInfo.GetCultureInfo(Settings.Default.UserLang);
            }
            foreach (string cultureName in Settings.Default.Cultures)
            {
                UserLangItem item = new UserLangItem(CultureInfo.GetCultureInfo(cultureName));
                langComboBox.Items.Add(item);
                // The item whose Value equals the current culture name is selected; if none
                // matches, the list is left with no selection.
                if (item.Value == Utils.culture.Name)
                {
                    langComboBox.SelectedItem = item;
                }
            }
            // The handler is attached only after the first selection, so selecting the saved item
            // in the loop does not save the setting again or set the texts twice.
            langComboBox.SelectedIndexChanged += new EventHandler(langComboBox_SelectedIndexChanged);
            SetTexts(Controls);
        }

        /// <summary>
        /// Each tab holds the same controls, named after their resource keys with the tab's prefix,
        /// e.g. "csv_ImportFileLbl".
        /// </summary>
        private void AddFileControls(TabPage tab, EncFileType fType, Regex keyRegex)
        {
            // For example, EncFileType.CSV gives "csv", the prefix "csv_" and control names such
            // as "csv_KeyTxt".
            string ext = fType.ToString().ToLower();
            string prefix = ext + "_";
            AddControl(tab, new Label(), prefix + "ImportFileLbl", 10, 5, 400);
            TextBox pathTxt = AddControl(tab, new TextBox(), prefix + "FilePathTxt", 10, 28, 410);
            Button chooseBtn = AddControl(tab, new Button(), prefix + "ChooseBtn", 430, 26, 120);
            AddControl(tab, new Label(), prefix + "DecryptionKeyLbl", 10, 55, 400);
            TextBox keyTxt = AddControl(tab, new TextBox(), prefix + "KeyTxt", 10, 78, 150);
            // Whatever is typed in the key box is turned to upper case before it reaches
            // validation and encryption.
            keyTxt.CharacterCasing = CharacterCasing.Upper;
            Button encryptBtn = AddControl(tab, new Button(), prefix + "EncryptBtn", 430, 76, 120);
            AddControl(tab, new Label(), prefix + "EncryptedFileLbl", 10, 105, 400);
            TextBox encryptedTxt = AddControl(tab, new TextBox(), prefix + "EncryptedFileTxt", 10, 128, 540);
            // Only Encrypt writes the output path here, after a successful run.
            encryptedTxt.ReadOnly = true;

            chooseBtn.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    // For CSV this gives the filter "CSV (*.csv)|*.csv", so the dialog lists only
                    // files with that extension.
                    dialog.Filter = fType + " (*." + ext + ")|*." + ext;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        pathTxt.Text = dialog.FileName;
                    }
                }
            };
            // The path and key are read when the button is clicked, not when the handler is
            // attached, so later edits in the boxes are used.
            encryptBtn.Click += delegate { Encrypt(fType, keyRegex, pathTxt.Text, keyTxt.Text, encryptedTxt); };
        }

        /// <summary>
        /// Returns the same control typed as T, so callers can set TextBox or Button properties
        /// without a cast; only the width is set, and the height stays at its default.
        /// </summary>
        private static T AddControl<T>(TabPage tab, T control, string name, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            tab.Controls.Add(control);
            return control;
        }

        private void Encrypt(EncFileType fType, Regex keyRegex, string fPath, string encrKey, TextBox encryptedTxt)
        {
            // An invalid key stops the run before any file is touched; the message key depends on
            // the type, e.g. "MsgErrorInvalidEncrkeyCSVArg".
            if (!Utils.ValidateEncryptionKey(encrKey, keyRegex))
            {
                Utils.MessageBoxShow(Utils.GetResourceValue("MsgErrorInvalidEncrkey" + fType + "Arg"), Utils.GetResourceValue("CaptionValidationError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The returned path goes into the read-only box, and it is also the second
                // argument of the success message, after a line break.
                encryptedTxt.Text = new EncryptFile().EncryptAll(fType.ToString(), fPath, encrKey);
                Utils.MessageBoxShow(Utils.GetResourceValue(fType + "EncryptionSucceed", new string[] { Environment.NewLine, encryptedTxt.Text }), Utils.GetResourceValue("CaptionSuccess"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (ArgumentException aEx)
            {
                // Only ArgumentException is caught and shown here; any other exception leaves this
                // method.
                Utils.MessageBoxShow(aEx.Message, Utils.GetResourceValue("CaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void langComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast holds because the constructor adds only UserLangItem objects to the list.
            UserLangItem item = (UserLangItem)langComboBox.SelectedItem;
            Utils.culture = item.Culture;
            Settings.Default.UserLang = item.Value;
            // The choice is saved, so the next start of the form picks it up in the constructor.
            Settings.Default.Save();
            SetTexts(Controls);
        }

        /// <summary>
        /// Labels, buttons and tabs take the text of the resource key that is their name.
        /// </summary>
        private void SetTexts(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is Label || control is Button || control is TabPage)
                {
                    control.Text = Utils.GetResourceValue(control.Name);
                }
                // Recursion reaches controls nested in the tab control and its pages; text boxes
                // and the combo box keep their text.
                SetTexts(control.Controls);
            }
        }
    }
}
