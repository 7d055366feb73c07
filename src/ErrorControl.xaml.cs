/*
 * A user control whose code only loads its XAML; it does no further setup, in the designer or at
 * run time.
 */
using System.Windows;
using System.Windows.Controls;

namespace Search_Gadget
{
    public partial class ErrorControl : UserControl
    {
        public ErrorControl()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;
        }
    }
}
