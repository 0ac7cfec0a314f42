/*
 * Code-behind for a user control; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ECMCommander.UI.Wpf
{
    /// <summary>
    /// Interaction logic for KeywordingControl.xaml
    /// </summary>
    public partial class KeywordingControl : UserControl
    {
        public KeywordingControl()
        {
            InitializeComponent();
        }
    }
}
