/*
 * Fills the about label with the localized help text, a blank line and the running assembly's
 * version number, unless a designer is hosting the control.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
namespace Search_Gadget
{
    public partial class AboutControl : UserControl
    {
        public AboutControl()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;

            LoadLanguage();
        }

        private void LoadLanguage()
        {
            labelAbout.Content = Search_Gadget.Language.Instance.Entries.Value("Help");
            labelAbout.Content += "\n\n";
            // The version comes from the executing assembly's own metadata, so it changes with
            // each build.
            labelAbout.Content += "v " + Assembly.GetExecutingAssembly().GetName().Version;
        }

    }
}
