/*
 * Main gadget window that hosts the search, login, settings and about panels. It loads the
 * configured language before building its content, then wires the child control events. It hides
 * every panel and starts a login or search animation, then restores the saved screen position. A
 * search from the search panel opens a built URL once the login check passes, and the window's
 * position is written back when it closes. The close and minimize buttons each play an animation
 * and act only when it completes.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Search_Gadget
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // The language must be loaded before InitializeComponent, because the child controls
            // built there read language entries in their constructors.
            Search_Gadget.Language.Instance.Load(Config.Instance.Language);
            InitializeComponent();            
            // The initial Topmost state comes from the settings control, and later toggles arrive
            // through the event subscribed on the next line.
            Topmost = MySettingsControl.AllwaysOnTop;            
            MySettingsControl.AllwaysOnTopClickEvent += MySettingsControl_AllwaysOnTopClickEvent;
            MySearchControl.SearchEvent += MySearchControl_SearchEvent;

            // If any setup step throws, the message is shown and the window closes.
            try
            {
                HideGrids();
                LoadLanguages();
                ShowStartGrid();
                Position();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                Close();
            }
        }

        private void Position()
        {
            // Each axis is restored only when its registry value exists. A negative value becomes
            // 0, and a value past the primary screen edge places the window flush against that
            // edge. For example, with a screen width of 1920, a Width of 300 and a stored 2000,
            // Left becomes 1620.
            if (MyRegistry.Instance.Key.GetValue("LeftBound") != null)
            {
                Left = Double.Parse(MyRegistry.Instance.Key.GetValue("LeftBound").ToString());

                if (Left < 0)
                    Left = 0;

                if (Left > SystemParameters.PrimaryScreenWidth)
                    Left = SystemParameters.PrimaryScreenWidth - Width;
            }

            if (MyRegistry.Instance.Key.GetValue("TopBound") != null)
            {
                Top = Double.Parse(MyRegistry.Instance.Key.GetValue("TopBound").ToString());

                if (Top < 0)
                    Top = 0;

                if (Top > SystemParameters.PrimaryScreenHeight)
                    Top = SystemParameters.PrimaryScreenHeight - Height;
            }
        }

        public void ShowStartGrid()
        {
            // Unless IP login is in use, a missing login or password plays the login and
            // disable-buttons animations and returns before the search animation can start.
            if (!MyLoginControl.IsLoginIp)
                if (string.IsNullOrEmpty(MyLoginControl.Login) || string.IsNullOrEmpty(MyLoginControl.Password))
                {
                    (FindResource("StoryboardLogin") as System.Windows.Media.Animation.Storyboard).Begin();
                    (FindResource("StoryboardDisableButtons") as System.Windows.Media.Animation.Storyboard).Begin();
                    return;
                }
            (FindResource("StoryboardSearch") as System.Windows.Media.Animation.Storyboard).Begin();
        }

        private void HideGrids()
        {
            // Every panel starts fully transparent and hidden; the storyboard started in
            // ShowStartGrid decides which one appears.
            MyAboutControl.Opacity = 0;
            MySearchControl.Opacity = 0;
            MyLoginControl.Opacity = 0;
            MySettingsControl.Opacity = 0;

            MyAboutControl.Visibility = Visibility.Hidden;
            MySearchControl.Visibility = Visibility.Hidden;
            MyLoginControl.Visibility = Visibility.Hidden;
            MySettingsControl.Visibility = Visibility.Hidden;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only while the left button is down, since WPF throws if it is
            // called otherwise.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private void LoadLanguages()
        {
            textBlockLink.Text = Config.Instance.Title;
            // A null configured window title keeps the title set in XAML.
            Title = Config.Instance.WindowTitle ?? Title;
            imageUser.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipLogin");
            imageSearch.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipSearch");
            imageSettings.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipSettings");
            imageHelp.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipHelp");
            imageClose.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipClose");
            imageMinimize.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipMinimize");
        }

        private void MySearchControl_SearchEvent(object sender, SearchEventArgs e)
        {
            // When the login check passes, a URL is built from the config, the credentials, the
            // chosen module and text, and the IP-login and synonym flags, and it is opened with
            // the system handler. Otherwise the login animation is shown.
            if (MyLoginControl.CheckLogin())        
                Process.Start(UrlSearch.Load(Config.Instance, new User(MyLoginControl.Login, MyLoginControl.Password), e.Module, e.Text, MyLoginControl.IsLoginIp, MySettingsControl.UseSynonyms));                    
            else            
                (FindResource("StoryboardLogin") as System.Windows.Media.Animation.Storyboard).Begin();
        }

        private void MySettingsControl_AllwaysOnTopClickEvent(object sender, AllwaysEventArgs e)
        {
            Topmost = e.IsChecked;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // These values are read back by Position on the next start.
            MyRegistry.Instance.Key.SetValue("LeftBound", Left);
            MyRegistry.Instance.Key.SetValue("TopBound", Top);
        }

        private void imageClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {            
            System.Windows.Media.Animation.Storyboard storyboard = FindResource("StoryboardClose") as System.Windows.Media.Animation.Storyboard;
            // The window closes only after the close animation finishes.
            storyboard.Completed += sb_Completed;
            storyboard.Begin();
        }

        void sb_Completed(object sender, EventArgs e)
        {
            Close();
        }

        private void imageLogo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The logo and the title link both open the configured URL.
            Process.Start(Config.Instance.Url);
        }

        private void textBlockLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(Config.Instance.Url);
        }

        private void imageMinimize_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Animation.Storyboard storyboard = FindResource("StoryboardMinimize") as System.Windows.Media.Animation.Storyboard;
            // The window is minimized only after the minimize animation finishes.
            storyboard.Completed += sbMinimize_Completed;
            storyboard.Begin();
        }

        void sbMinimize_Completed(object sender, EventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
    }
}
