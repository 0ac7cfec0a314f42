/*
 * Wraps one repository script as an editable document for the script IDE. The constructor reads
 * the node again by GUID with its document version, which FileName uses for the extension. Reading
 * ScriptCode returns the loaded script's source, while writing it only fills a private buffer.
 * Save copies that buffer into the script and stores it as a document version under the script's
 * object ID, so edits reach the repository only when Save follows a ScriptCode assignment.
 */
using System;
using System.Text;
using Belveza.Forms.Wpf.IDE.Interfaces;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Scripting;
using static ECMCommander.Interfaces.AppEngine;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;

namespace ECMCommander.UI.Wpf
{
    public class ELOScriptDocument : IScriptDocument
    {
        private ELORepositoryNode m_repNode = null;
        private ELOScript m_script = null;
        private IScriptSite m_scriptSite = null;

        //this is used to temporarily store the code while the user edits it (i.e. we don't write the new 
        //code to the source code of m_script until the user hits save)
        private string m_scriptCode = null;

        public ELOScriptDocument(ELORepositoryNode repNode, ELOScript script)
        {
            // The node is read again by GUID with the doc-version flag instead of keeping the
            // passed node; FileName depends on the DocVersion this read supplies.
            m_repNode = IXWrapperInterface.ReadNode(repNode.GUID, ReadNodeFlags.RNFLAG_DOC_VERSION);
            m_script = script;
        }

        public bool IsWinClientScript
        {
            get
            {
                // The script counts as runnable in the Windows client only when its direct parent
                // has exactly this fixed ID; any other parent yields false.
                string parentGUID = IXWrapperInterface.GetParentID(m_repNode.GUID, true);
                if (parentGUID.Equals("(E10E1000-E100-E100-E100-E10E10E10E13)"))
                    return true;
                else
                    return false;
            }
        }

        public string FileName
        {
            get
            {
                // Example: ShortName "Init" with a version extension "js" gives "Init.js"; with no
                // DocVersion the default gives "Init.vbs".
                string fileName = string.Empty;
                string ext = ".vbs";
                if (m_repNode != null)
                {
                    fileName = m_repNode.ShortName;
                }
                if (m_repNode.DocVersion != null)
                {
                    ext = m_repNode.DocVersion.Extension;
                    if (!ext.StartsWith("."))
                        ext = "." + ext;
                }
                fileName += ext;
                return fileName;
            }
            set
            {
                //cannot set file name, this is done in the ELO client
            }
        }

        public string ScriptCode
        {
            get
            {
                // When the document was built without a script object, the script is fetched from
                // the script manager on first read and then kept.
                if (m_script == null)
                {
                    m_script = IXWrapperInterface.ScriptManager.RefreshScript(m_repNode);
                }
                // This returns the stored source, not the edit buffer, so an assigned value shows
                // up here only after Save copies it into the script.
                return m_script.SourceCode;

            }
            set { m_scriptCode = value; }
        }

        public IScriptSite ScriptSite
        {
            get { return m_scriptSite; }
            set { m_scriptSite = value; }
        }

        public ELORepositoryNode RepNode { get { return m_repNode; } }

        #region IComparable<IScriptDocument> Members

        public int CompareTo(IScriptDocument other)
        {
            int retVal = -1;
            if (other is ELOScriptDocument)
            {
                ELOScriptDocument elo = (ELOScriptDocument)other;
                // Ordering is by the GUID strings of the two nodes; any document of another type
                // sorts as -1.
                retVal = String.Compare(elo.m_repNode.GUID, m_repNode.GUID);
            }
            return retVal;
        }

        #endregion

        public void Save()
        {
            // Scripts without an object ID are skipped, and nothing is stored.
            if (!string.IsNullOrEmpty(m_script.ObjectID))
            {
                m_script.SourceCode = m_scriptCode;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // The source is encoded with Encoding.Default and the stream is rewound so the
                    // store call reads from the start.
                    byte[] buff = Encoding.Default.GetBytes(m_script.SourceCode);
                    ms.Write(buff, 0, buff.Length);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    ELODocVersion docVersion = IXWrapperInterface.GetDocumentWorkVersion(m_script.ObjectID);
                    string ext = docVersion.Extension;
                    if (!string.IsNullOrEmpty(ext) && !ext.StartsWith("."))
                    {
                        ext = "." + ext;
                    }
                    // The upload name is "Script" plus the work version's extension, e.g. "vbs"
                    // becomes "Script.vbs"; an empty extension gives just "Script".
                    ext = "Script" + ext;
                    ELOStoreDocumentOptions opts = new ELOStoreDocumentOptions();
                    opts.FileStream = ms;
                    opts.FileName = ext;
                    opts.ObjectID = m_script.ObjectID;

                    IXWrapperInterface.StoreDocumentVersion(opts, new ELOTransferStatus());
                }
            }
        }
    }
}
