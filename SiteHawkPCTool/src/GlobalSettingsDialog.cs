/*
 * Lets the user pick the interface language, saved as a culture name in the settings, with an
 * empty name meaning Default. The combo lists Default at index 0 followed by the cultures, so
 * combo index equals culture index plus one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SiteHawkPCTool.Properties;

namespace SiteHawkPCTool
{
    public partial class GlobalSettingsDialog : Form
    {
        public GlobalSettingsDialog()
        {
            this.InitializeComponent();

            this.languageComboBox.Items.AddRange(new[] { "Default" }.Concat(
                this.cultures.Select(culture => culture.NativeName)).ToArray());
            string languageName = Settings.Default.LanguageName;
            if (!String.IsNullOrEmpty(languageName))
            {
                // A saved name not in the list makes FindIndex return -1, which becomes 0 and
                // selects Default; "es" gives 1 + 1 = 2.
                this.languageComboBox.SelectedIndex =
                    Array.FindIndex(this.cultures, culture => culture.Name == languageName) + 1;
            }
            else
            {
                this.languageComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this array is ready even though
        /// it is declared after it.
        /// </summary>
        private readonly CultureInfo[] cultures = new[]
        {
            new CultureInfo("en"), // English
            new CultureInfo("es"), // Spanish
            new CultureInfo("zh"), // Chinese
            new CultureInfo("ja"), // Japanese
        };

        private void okButton_Click(object sender, EventArgs e)
        {
            string newLanguage;
            if (this.languageComboBox.SelectedIndex > 0)
            {
                newLanguage = this.cultures[this.languageComboBox.SelectedIndex - 1].Name;
            }
            else
            {
                newLanguage = "";
            }

            // Only a real change shows the restart notice and saves the setting.
            if (newLanguage != Settings.Default.LanguageName)
            {
                MessageBox.Show(this, Resources.LanguageChangeRestartMessage, Resources.LanguageChangeRestartTitle);

                Settings.Default.LanguageName = newLanguage;
                Settings.Default.Save();
            }

            this.Close();
        }
    }
}
