/*
 * Every TextBox and PasswordBox in the app gets shared behaviour, set up once at startup: a first
 * click only focuses the box, gaining focus or a double-click selects all text, and any key press
 * sets the background to white. The search box named "textBlockSearch" is the exception: on its
 * first focus it is emptied instead of selected. Application_Startup, when called, re-encrypts
 * config.xml and languages.xml if they are present, then shows the main window fully transparent
 * and starts its "StoryboardLoad" storyboard.
 */
using WelvaFen.Properties;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Search_Gadget
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Instance state read by SelectAllTextTextBox; it turns false on the first focus of the
        /// search box and is never reset, so only that first focus clears the box.
        /// </summary>
        private bool _firstSearch = true;
        protected override void OnStartup(StartupEventArgs e)
        {
            // select all text in a TextBox when it receives focus
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButtonTextBox));
            // Class handlers are registered on the type, so they run for every TextBox, including
            // ones created after startup.
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllTextTextBox));
            EventManager.RegisterClassHandler(typeof(TextBox), Control.MouseDoubleClickEvent, new RoutedEventHandler(SelectAllTextTextBox));
            // Any KeyDown that reaches the box sets its background to white, whatever colour it
            // had before.
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.KeyDownEvent, new RoutedEventHandler(WhiteTextBox));

            // select all text in a PasswordBox when it receives focus
            EventManager.RegisterClassHandler(typeof(PasswordBox), UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButtonPassword));
            EventManager.RegisterClassHandler(typeof(PasswordBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllTextPassword));
            EventManager.RegisterClassHandler(typeof(PasswordBox), Control.MouseDoubleClickEvent, new RoutedEventHandler(SelectAllTextPassword));
            EventManager.RegisterClassHandler(typeof(PasswordBox), UIElement.KeyDownEvent, new RoutedEventHandler(WhitePasswordBox));
            base.OnStartup(e);
        }

        private static void WhiteTextBox(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is TextBox tb)) return;
            tb.Background = Brushes.White;
        }
        
        private static void WhitePasswordBox(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is PasswordBox pb)) return;
            pb.Background = Brushes.White;
        }

        /// <summary>
        /// The click's OriginalSource is often an element inside the TextBox's template, so the
        /// loop walks up the visual tree to find the owning TextBox; if OriginalSource is not a
        /// UIElement, parent starts as null and the click passes through untouched.
        /// </summary>
        private static void SelectivelyIgnoreMouseButtonTextBox(object sender, MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null && !(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var textBox = (TextBox)parent;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // If the text box is not yet focussed, give it the focus and
                    // stop further processing of this click event.
                    textBox.Focus();
                    // Marking the click handled stops the TextBox from placing the caret at the
                    // click point, which would otherwise undo the SelectAll done by the focus
                    // handler.
                    e.Handled = true;
                }
            }
        }

        private void SelectAllTextTextBox(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is TextBox tb)) return;
            // For the search box, the first focus empties the text rather than selecting it, and
            // later focuses do nothing, so text typed there is never auto-selected.
            if (tb.Name == "textBlockSearch")
            {
                if (!_firstSearch) return;
                tb.Text = string.Empty;
                _firstSearch = false;
                return;
            }
            tb.SelectAll();
        }

        private static void SelectivelyIgnoreMouseButtonPassword(object sender, MouseButtonEventArgs e)
        {
            // Find the PasswordBox
            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null && !(parent is PasswordBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var textBox = (PasswordBox)parent;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // If the text box is not yet focussed, give it the focus and
                    // stop further processing of this click event.
                    textBox.Focus();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Same purpose as SelectAllTextTextBox, but without any special case for a named box.
        /// </summary>
        private static void SelectAllTextPassword(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is PasswordBox pb)
                pb.SelectAll();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Plain XML files, when present, are encrypted into config.bin and languages.bin here,
            // before anything reads Config.Instance, so changes to the XML apply on this run.
            if (File.Exists("config.xml")) Config.Create();
            if (File.Exists("languages.xml")) Search_Gadget.Language.Instance.Create();
            var mainWindow = new MainWindow();
            // The window is shown at opacity 0 so that StoryboardLoad decides when it becomes
            // visible; FindResource throws if the window has no resource with that key.
            mainWindow.Opacity = 0;
            mainWindow.Show();

            var sb = (Storyboard)mainWindow.FindResource("StoryboardLoad");
            sb.Begin();

        }
    }

     
}
