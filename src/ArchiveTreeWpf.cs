using System.Windows;
using System.Windows.Controls;
using ECMCommanderUI;
using System.Windows.Forms.Integration;

namespace ECMCommander.UI.Wpf
{
    /// <summary>
    /// A WPF border that hosts the Windows Forms ArchiveTree through a WindowsFormsHost.
    /// </summary>
    public class ArchiveTreeWpf : System.Windows.Controls.Border
    {
        protected ArchiveTree m_arcTree = null;

        //static constructor 
        static ArchiveTreeWpf()
        {
            //this code basically instructs the framework that it should look
            //for the control's style in Themes//generic.xaml by default
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ArchiveTreeWpf),
                new FrameworkPropertyMetadata(typeof(ArchiveTreeWpf)));
        }

        public ArchiveTreeWpf()
        {
            // Subclasses set up m_arcTree in their own constructors, which run after this one has
            // created it.
            m_arcTree = new ArchiveTree();
            WindowsFormsHost w = new WindowsFormsHost();
            w.Child = m_arcTree;
            this.Child = w;
        }

        public ArchiveTree ArchiveTree { get { return m_arcTree; } }
    }
}
