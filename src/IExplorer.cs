using System;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
    public delegate void ItemEventHandler(object sender, ELORepositoryNode item);

    /// <summary>
    /// The explorer actions that can be unavailable for an entry.
    /// </summary>
    [Flags]
    public enum ExplorerActions
    {
        None = 0,
        NewFolder = 1,
        Delete = 2
    }

    public interface IExplorer
    {
        event ItemEventHandler QueryUnloadItem;
        event ItemEventHandler SelectedItemChanged;
        void Delete();
        string GetArcPath();
        string GetArcPath(string delimiter);
        void NewFolder();
        bool SupportsAction(ExplorerActions action);
    }

    public interface IRepositoryExplorer : IExplorer
    {
        string FileName { get; }
        int RowCount { get; }
        ELORepositoryNode SelectedNode { get; }
        ExplorerActions SupportedActions { get; }
    }

    public static class ELORepositoryNodeUIHelper
    {
        /// <summary>
        /// A folder (type below 254) supports new folders and deleting, a document only deleting.
        /// </summary>
        public static ExplorerActions GetSupportedExplorerActions(ELORepositoryNode node)
        {
            if (node.Type < 254)
                return ExplorerActions.NewFolder | ExplorerActions.Delete;
            return ExplorerActions.Delete;
        }
    }
}
