/*
 * Collects a user name, a password and an IP-login choice, restores them from
 * MyRegistry.Instance.Key when the control is built, and writes them back to that key. The OK
 * button, or Return in either text field, calls OK. OK runs CheckLogin and, on success, saves all
 * three values, plays the StoryboardSearch resource and disables the button. Any edit or checkbox
 * change enables the button again and, while the main window is active, plays
 * StoryboardDisableButtons. Label texts come from Language.Instance.Entries.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Search_Gadget
{
    /// <summary>
    /// Lógica de interacción para LoginControl.xaml
    /// </summary>
    public partial class LoginControl
    {
        public string Login => textUser.Text;

        public string Password => textPassword.Password;

        /// <summary>
        /// Reads IsChecked.Value, so the checkbox is expected to hold true or false, never null.
        /// </summary>
        public bool IsLoginIp => checkBoxIP.IsChecked.Value;

        public LoginControl()
        {

            InitializeComponent();
            // In the designer the registry and language lookups are skipped, so the XAML can
            // render without them.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) return;
            LoadLanguage();
            LoadUser();
        }

        /// <summary>
        /// Each value is applied only when its name exists in the key; a missing name leaves the
        /// field as the XAML set it.
        /// </summary>
        private void LoadUser()
        {
            if (MyRegistry.Instance.Key.GetValue("User") != null)
            {
                textUser.Text = MyRegistry.Instance.Key.GetValue("User").ToString();

            }

            if (MyRegistry.Instance.Key.GetValue("Password") != null)
            {
                // The stored text goes through CryptorEngine.Desencriptar, the counterpart of the
                // Encriptar call used when saving.
                textPassword.Password = CryptorEngine.Desencriptar(MyRegistry.Instance.Key.GetValue("Password").ToString());

            }

            if (MyRegistry.Instance.Key.GetValue("LoginIP") != null)
            {
                // LoginIP is saved as the bool's ToString text, and bool.Parse reads that text
                // back.
                checkBoxIP.IsChecked = bool.Parse(MyRegistry.Instance.Key.GetValue("LoginIP").ToString());
            }
        }


        private void LoadLanguage()
        {
            labelUser.Content = Search_Gadget.Language.Instance.Entries.Value("User");
            labelPassword.Content = Search_Gadget.Language.Instance.Entries.Value("Password");
            labelLogin.Content = Search_Gadget.Language.Instance.Entries.Value("InsertLogin");
            checkBoxIP.Content = Search_Gadget.Language.Instance.Entries.Value("LoginIP");
            checkBoxIP.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipLoginIP");
            
        }
        /// <summary>
        /// Saving on lost focus keeps the typed value even if OK is never pressed.
        /// </summary>
        private void textUser_LostFocus(object sender, RoutedEventArgs e)
        {
            MyRegistry.Instance.Key.SetValue("User", textUser.Text);
        }

        private void textPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            MyRegistry.Instance.Key.SetValue("Password", CryptorEngine.Encriptar(textPassword.Password));
        }

        /// <summary>
        /// Every empty field is marked before the result is returned, so both can be highlighted at
        /// once. For example, user "abc" with an empty password turns only the password box
        /// MistyRose, shows the EmptyLogin text and returns false.
        /// </summary>
        public bool CheckLogin()
        {
            // IP login needs no credentials, so the fields are not checked at all.
            if (checkBoxIP.IsChecked.Value) return true;

            if (string.IsNullOrEmpty(textPassword.Password))
            {
                textPassword.Background = Brushes.MistyRose;

            }
            
            if (string.IsNullOrEmpty(textUser.Text))
            {
                textUser.Background = Brushes.MistyRose;
            }

            bool ret = !string.IsNullOrEmpty(textPassword.Password) && !string.IsNullOrEmpty(textUser.Text); 
            if (!ret)
            {
                labelLogin.Content = Search_Gadget.Language.Instance.Entries.Value("EmptyLogin");
            }

            return ret;
        }



        /// <summary>
        /// A key press clears the MistyRose marking that CheckLogin set.
        /// </summary>
        private void textUser_KeyDown(object sender, KeyEventArgs e)
        {
            textUser.Background = Brushes.White;
        }

        private void textPassword_KeyDown(object sender, KeyEventArgs e)
        {
            textPassword.Background = Brushes.White;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OK();
        }

        /// <summary>
        /// Return here submits exactly like the button.
        /// </summary>
        private void textPassword_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                OK();
            }
        }

        private void textUser_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                OK();
            }
        }

        private void OK()
        {
            if (CheckLogin())
            {
                MyRegistry.Instance.Key.SetValue("User", textUser.Text);
                MyRegistry.Instance.Key.SetValue("Password", CryptorEngine.Encriptar(textPassword.Password));
                MyRegistry.Instance.Key.SetValue("LoginIP", checkBoxIP.IsChecked.Value.ToString());

                // The handler is removed before it is added, so repeated logins attach it only
                // once. When the storyboard finishes, the label goes back to the InsertLogin
                // prompt.
                var sb = (Storyboard)FindResource("StoryboardSearch");
                sb.Completed -= sb_Completed;
                sb.Completed += sb_Completed;
                sb.Begin();
                // The button stays disabled until a text or checkbox change enables it again.
                buttonOK.IsEnabled = false;
            }
        }

        void sb_Completed(object sender, EventArgs e)
        {
            labelLogin.Content = Search_Gadget.Language.Instance.Entries.Value("InsertLogin");
        }


        private void checkBoxIP_Checked(object sender, RoutedEventArgs e)
        {
            // With IP login the fields are disabled, since CheckLogin ignores them anyway.
            textUser.IsEnabled = false;
            textPassword.IsEnabled = false;
            buttonOK.IsEnabled = true;
            // The animation plays only while the main window is active; the enabled states above
            // are set either way.
            if (!Application.Current.MainWindow.IsActive) return;
            Storyboard sb = (Storyboard)FindResource("StoryboardDisableButtons");
            if(sb!=null)
            sb.Begin();
        }

        private void checkBoxIP_Unchecked(object sender, RoutedEventArgs e)
        {
            textUser.IsEnabled = true;
            textPassword.IsEnabled = true;
            buttonOK.IsEnabled = true;
            if (!Application.Current.MainWindow.IsActive) return;
            Storyboard sb = (Storyboard)FindResource("StoryboardDisableButtons");
            if (sb != null)
                sb.Begin();

        }

        private void textUser_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit makes the current values worth submitting again.
            buttonOK.IsEnabled = true;
            if (!Application.Current.MainWindow.IsActive) return;
            Storyboard sb = (Storyboard)FindResource("StoryboardDisableButtons");
            if (sb != null)
                sb.Begin();
        }

        private void textPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            buttonOK.IsEnabled = true;
            if (!Application.Current.MainWindow.IsActive) return;
            Storyboard sb = (Storyboard)FindResource("StoryboardDisableButtons");
            if (sb != null)
                sb.Begin();
        }
    }
}
