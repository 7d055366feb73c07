/*
 * Search panel that collects the query text and the selected module. Its input check treats an
 * empty box or the localized placeholder text as no query. A valid query raises SearchEvent with a
 * SearchEventArgs, which the main window handles. Pressing the button or Return starts the same
 * Search path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Search_Gadget
{
    public partial class SearchControl : UserControl
    {
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible),
        System.ComponentModel.Browsable(true)]
        public event EventHandler<SearchEventArgs> SearchEvent;

        public SearchControl()
        {
            InitializeComponent();

            // In the designer, the language and config lookups are skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;

            LoadLanguage();
            LoadModules();
        }

        private void buttonSearch_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void textBlockSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Typing into a box flagged MistyRose by CheckText resets it to white once it has
            // text.
            if (!string.IsNullOrEmpty(textBlockSearch.Text))
                if (textBlockSearch.Background == Brushes.MistyRose)
                    textBlockSearch.Background = Brushes.White;

            if (e.Key == Key.Return)
                Search();
        }

        private void Search()
        {
            if (!CheckText()) return;
            // Copying the delegate to a local makes the null check and the invoke use the same
            // handler list.
            EventHandler<SearchEventArgs> handler = SearchEvent;
            if (handler != null)
                handler(this, new SearchEventArgs(textBlockSearch.Text, (Module)comboBoxModule.SelectedItem));
        }

        private bool CheckText()
        {
            // The placeholder text counts as empty. The box is flagged MistyRose and focused, and
            // the search is cancelled.
            if (string.IsNullOrEmpty(textBlockSearch.Text) || textBlockSearch.Text == Search_Gadget.Language.Instance.Entries.Value("EmptySearch"))
            {
                textBlockSearch.Background = Brushes.MistyRose;
                textBlockSearch.Focus();
                return false;
            }
            return true;
        }

        private void LoadLanguage()
        {
            buttonSearch.Content = Search_Gadget.Language.Instance.Entries.Value("ButtonSearch");
            buttonSearch.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipButtonSearch");
            // The search box starts out showing the placeholder text.
            textBlockSearch.Text = Search_Gadget.Language.Instance.Entries.Value("EmptySearch");
            comboBoxModule.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipComboModule");
            labelModule.Content = Search_Gadget.Language.Instance.Entries.Value("LabelModule");
        }

        private void LoadModules()
        {
            comboBoxModule.ItemsSource = Config.Instance.Modules;
            comboBoxModule.DisplayMemberPath = "Name";
            comboBoxModule.SelectedValuePath = "Tab";
            // The first configured module is preselected, so a search normally has a module.
            comboBoxModule.SelectedIndex = 0;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the image empties the box, including the placeholder.
            textBlockSearch.Clear();
        }
    }

    /// <summary>
    /// Carries the query text and chosen module from SearchControl to the SearchEvent handlers.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        public SearchEventArgs(string text, Module module)
        {
            Text = text;
            Module = module;
        }

        public string Text { get; set; }
        public Module Module { get; set; }
    }
}
