/*
 * Code-behind for a WPF user control that presents itself as an IRepositoryExplorer. It loads its
 * XAML content and derives supported actions from the selected node, with SupportsAction checking
 * the requested flag against that set.
 */
using ECMCommander.Interfaces;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ECMCommander.UI.Wpf
{
    /// <summary>
    /// Interaction logic for arcTree.xaml
    /// </summary>
    public partial class ArcTree : UserControl, IRepositoryExplorer
    {
        public ArcTree()
        {
            InitializeComponent();
        }

        public string FileName
        {
            get { throw new NotImplementedException(); }
        }

        public int RowCount
        {
            get { throw new NotImplementedException(); }
        }


        public ELORepositoryNode SelectedNode
        {
            // This returns null in every case, so SupportedActions below resolves to
            // ExplorerActions.None.
            get { return null; }
        }

        public ExplorerActions SupportedActions
        {
            get
            {
                if (SelectedNode != null)
                    return ELORepositoryNodeUIHelper.GetSupportedExplorerActions(SelectedNode);
                else
                    return ExplorerActions.None;
            }
        }

        #region IExplorer Members

        public event ItemEventHandler QueryUnloadItem;

        public event ItemEventHandler SelectedItemChanged;

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public string GetArcPath()
        {
            throw new NotImplementedException();
        }

        public string GetArcPath(string delimiter)
        {
            throw new NotImplementedException();
        }

        public void NewFolder()
        {

        }

        public bool SupportsAction(ExplorerActions action)
        {
            // HasFlag checks that every bit of action is set: with None as the supported set, only
            // a request for None returns true, and e.g. a Delete request returns false.
            return SupportedActions.HasFlag(action);
        }

        #endregion

        private void arcTreeView_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
        }
    }
}
