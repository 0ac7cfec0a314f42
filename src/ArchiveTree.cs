using System.Drawing;
using System.Windows.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using ECMCommander.Interfaces;
using static ECMCommander.Interfaces.AppEngine;

namespace ECMCommanderUI
{
    /// <summary>
    /// A Windows Forms tree of the archive entries below RootObjectID that use FilterMask.
    /// </summary>
    public class ArchiveTree : TreeView
    {
        public string RootObjectID { get; set; }

        /// <summary>The id of the mask that the shown entries use.</summary>
        public int FilterMask { get; set; }

        /// <summary>The archive's colours; an entry's colour number picks its colour here.</summary>
        public Color[] ColorList { get; set; }

        public event ItemEventHandler NodeSelected;

        /// <summary>
        /// Fills the tree with the entries below RootObjectID, folders with their entries, and
        /// expands it.
        /// </summary>
        public void Expand()
        {
            Nodes.Clear();
            AddEntries(Nodes, RootObjectID);
            ExpandAll();
        }

        private void AddEntries(TreeNodeCollection nodes, string parentGUID)
        {
            foreach (ELORepositoryNode repNode in IXWrapperInterface.GetChildren(parentGUID))
            {
                if (repNode.MaskID != FilterMask)
                    continue;
                TreeNode node = nodes.Add(repNode.ShortName);
                node.Tag = repNode;
                node.ForeColor = ColorList[repNode.ColorID];
                if (repNode.Type < 254)
                    AddEntries(node.Nodes, repNode.GUID);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (NodeSelected != null)
                NodeSelected(this, (ELORepositoryNode)e.Node.Tag);
        }
    }
}
