/*
 * Turns the hosted archive tree into a script explorer for the IDE. The constructor roots the tree
 * at a fixed object, applies colours, images and the ELOScripts mask, expands it and listens for
 * node selection. Selecting a suitable node loads its script and raises OpenDocument with a new
 * document bound to an ELOScriptSite.
 */
using System;
using ECMCommander.Interfaces;
using static ECMCommander.Interfaces.AppEngine;
using Belveza.Forms.Wpf.IDE.Interfaces;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Scripting;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.UI.Wpf
{
    public class ScriptExplorer : ArchiveTreeWpf, IScriptExplorer
    {
        private string[] m_extensionFilter = null;

        public ScriptExplorer()
            : base()
        {
            // The root must be set before Expand so the tree opens at this fixed object.
            m_arcTree.RootObjectID = "(E10E1000-E100-E100-E100-E10E10E10E00)";
            m_arcTree.ColorList = IXWrapperInterface.GetColorList();
            m_arcTree.ImageList = AppEngine.TreeViewImages;
            m_arcTree.FilterMask = IXWrapperInterface.LookupMaskName("ELOScripts");
            m_arcTree.Expand();
            m_arcTree.NodeSelected += arcTree_NodeSelected;
        }

        #region IScriptExplorer Members

        public string[] ExtensionFilter
        {
            get
            {
                return m_extensionFilter;
            }
            set
            {
                m_extensionFilter = value;
            }
        }

        public event ScriptDocumentEventHandler OpenDocument;

        #endregion

        private void arcTree_NodeSelected(object sender, ELORepositoryNode repNode)
        {
            // Without an OpenDocument subscriber the script is never loaded.
            if (OpenDocument != null)
            {
                // Nodes whose Type is below 254 are ignored and open nothing.
                if (repNode.Type >= 254)
                {
                    // If the script manager returns no script, no document is created or raised.
                    ELOScript _script = IXWrapperInterface.ScriptManager.RefreshScript(repNode);
                    if (_script != null)
                    {

                        ELOScriptDocument doc = new ELOScriptDocument(repNode, _script);
                        // Each opened document gets its own site so the IDE can ask whether and
                        // how to run it.
                        doc.ScriptSite = new ELOScriptSite();
                        OpenDocument(this, doc);
                    }
                }
            }
            
        }

    }
}
