/*
 * Drives the encryption window through its controls, which are found by name. The test switches
 * the language to Greek and checks that the label text and the saved setting change. It then
 * encrypts a one-line CSV from the CSV tab. A timer closes any window other than the test form
 * while the click runs. The test checks the output path shown on the form and that the file
 * exists. It ends by selecting English again, because the choice is saved to the user's settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObteLix.Properties;
using Xunit;

namespace ObteLix.Tests
{
    [Collection("ObteLix")]
    public class EncryptionFormTests
    {
        [Fact]
        public void SwitchesToGreekAndEncryptsCsvFromItsTab()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ObteLix.Tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Data.csv"), "a,b,c\n");
            // Clears any saved language so the form starts from the default culture.
            Settings.Default.UserLang = "";
            Utils.culture = null;

            using (EncryptionForm form = new EncryptionForm())
            {
                // Showing the form creates its controls before they are searched and clicked.
                form.Show();
                Func<string, Control> find = name => form.Controls.Find(name, true).Single();
                ComboBox langs = (ComboBox)find("langComboBox");
                Assert.Equal("Choose Language:", find("ChooseLangLbl").Text);

                // Setting SelectedItem fires the form's handler, which sets the texts and saves
                // the setting.
                langs.SelectedItem = langs.Items.Cast<UserLangItem>().Single(i => i.Value == "el-GR");
                Assert.Equal("Επιλογή Γλώσσας:", find("ChooseLangLbl").Text);
                Assert.Equal("el-GR", Settings.Default.UserLang);
                Assert.Equal("el-GR", langs.GetItemText(langs.SelectedItem));

                find("csv_FilePathTxt").Text = Path.Combine(dir, "Data.csv");
                find("csv_KeyTxt").Text = "ABC123";
                // This timer ticks every 200 ms while the click's work runs, so a window opened by
                // it cannot hold the test waiting.
                Timer closeMessageBox = new Timer { Interval = 200 };
                closeMessageBox.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        open.Close();
                };
                closeMessageBox.Start();
                ((Button)find("csv_EncryptBtn")).PerformClick();
                closeMessageBox.Stop();

                string encrypted = find("csv_EncryptedFileTxt").Text;
                Assert.Equal(Path.Combine(dir, "Data_ENCR.csv"), encrypted);
                Assert.True(File.Exists(encrypted));
                // The choice is saved in the user's settings: leave them in English.
                langs.SelectedItem = langs.Items.Cast<UserLangItem>().Single(i => i.Value == "en-US");
            }
        }
    }
}
