/*
 * A settings panel with two check boxes, for synonyms and always-on-top, whose states are stored
 * in the MyRegistry key. Checking or unchecking a box writes the value, and the always-on-top box
 * also raises AllwaysOnTopClickEvent. OnRender reads both values back, so if a stored value
 * differs from the box's current state, the Checked or Unchecked handler runs and the event is
 * raised without a click.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Search_Gadget
{
    public class AllwaysEventArgs : EventArgs
    {
        public AllwaysEventArgs(bool isChecked)
        {
            IsChecked = isChecked;
        }

        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// Lógica de interacción para SettingsControl.xaml
    /// </summary>
    public partial class SettingsControl
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public event EventHandler<AllwaysEventArgs> AllwaysOnTopClickEvent;

        /// <summary>
        /// IsChecked.Value throws InvalidOperationException if a box is ever in the indeterminate
        /// (null) state.
        /// </summary>
        public bool UseSynonyms => checkBoxSynonyms.IsChecked.Value;
        public bool AllwaysOnTop => checkBoxAllwaysOnTop.IsChecked.Value;

        public SettingsControl()
        {
            // In the designer the constructor stops early, so neither the registry nor the
            // language data is touched there.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) return;
            InitializeComponent();
            LoadLanguage();
        }

        private void checkBoxSynonyms_Checked(object sender, RoutedEventArgs e)
        {
            // SetValue stores a bool as the string "True" or "False", which is why OnRender reads
            // it back with bool.Parse.
            MyRegistry.Instance.Key.SetValue("UseSynonyms", true);
        }
        
        private void checkBoxSynonyms_Unchecked(object sender, RoutedEventArgs e)
        {
            MyRegistry.Instance.Key.SetValue("UseSynonyms", false);
        }

        private void checkBoxAlwaysOnTop_Checked(object sender, RoutedEventArgs e)
        {
            MyRegistry.Instance.Key.SetValue("AllwaysOnTop", true);
            AllwaysOnTopClickEvent?.Invoke(this, new AllwaysEventArgs(true));
        }


        private void checkBoxAlwaysOnTop_Unchecked(object sender, RoutedEventArgs e)
        {
            MyRegistry.Instance.Key.SetValue("AllwaysOnTop", false);
            AllwaysOnTopClickEvent?.Invoke(this, new AllwaysEventArgs(false));
        }

        private void LoadLanguage()
        {
            // Keys missing from the loaded language show the fallback text "Not Defined Language".
            checkBoxAllwaysOnTop.Content = Search_Gadget.Language.Instance.Entries.Value("AlwaysVisible");
            checkBoxAllwaysOnTop.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipAlwaysVisible");
            checkBoxSynonyms.Content = Search_Gadget.Language.Instance.Entries.Value("UseSynonyms");
            checkBoxSynonyms.ToolTip = Search_Gadget.Language.Instance.Entries.Value("ToolTipUseSynonyms");
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) return;

            // A missing value counts as false; any stored text other than "True" or "False" (in
            // any letter case) makes bool.Parse throw FormatException.
            bool allwaysOnTop = (MyRegistry.Instance.Key.GetValue("AllwaysOnTop") != null &&
                                 bool.Parse(MyRegistry.Instance.Key.GetValue("AllwaysOnTop").ToString()));

            checkBoxAllwaysOnTop.IsChecked = allwaysOnTop;
            checkBoxSynonyms.IsChecked = (MyRegistry.Instance.Key.GetValue("UseSynonyms") != null &&
                                          bool.Parse(MyRegistry.Instance.Key.GetValue("UseSynonyms").ToString()));
        }
    }
}
