// Stand-in for the archive server's client wrapper: the server can't be had here, so this is a small
// in-memory archive. It holds only what was put into it with Add and StoreDocumentVersion.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Scripting;

namespace Belveza.Runtime.Wrappers.ELOIndexServerBS
{
    public enum ReadNodeFlags { RNFLAG_NONE = 0, RNFLAG_DOC_VERSION = 1 }

    public class IXWrapper
    {
        private readonly List<ELORepositoryNode> m_nodes = new List<ELORepositoryNode>();
        private readonly Dictionary<string, List<ELODocVersion>> m_versions = new Dictionary<string, List<ELODocVersion>>();
        private readonly Dictionary<string, int> m_masks = new Dictionary<string, int>();
        private readonly List<Color> m_colors = new List<Color>();

        public IXWrapper()
        {
            ScriptManager = new ELOScriptManager(this);
        }

        public ELOScriptManager ScriptManager { get; private set; }

        /// <summary>
        /// Puts an entry below parentGUID; its mask and colour join the archive's masks and colours.
        /// Documents are of type 254 and up.
        /// </summary>
        public ELORepositoryNode Add(string parentGUID, string guid, string shortName, int type, string maskName, Color color)
        {
            if (!m_masks.ContainsKey(maskName))
                m_masks[maskName] = m_masks.Count;
            if (!m_colors.Contains(color))
                m_colors.Add(color);
            ELORepositoryNode node = new ELORepositoryNode
            {
                ParentGUID = parentGUID, GUID = guid, ShortName = shortName, Type = type,
                MaskID = m_masks[maskName], ColorID = m_colors.IndexOf(color)
            };
            m_nodes.Add(node);
            m_versions[guid] = new List<ELODocVersion>();
            return node;
        }

        public List<ELORepositoryNode> GetChildren(string parentGUID)
        {
            return m_nodes.Where(n => n.ParentGUID == parentGUID).ToList();
        }

        public ELORepositoryNode ReadNode(string guid, ReadNodeFlags flags)
        {
            ELORepositoryNode node = m_nodes.Single(n => n.GUID == guid).Copy();
            if (flags.HasFlag(ReadNodeFlags.RNFLAG_DOC_VERSION))
                node.DocVersion = GetDocumentWorkVersion(guid);
            return node;
        }

        public string GetParentID(string guid, bool flag)
        {
            return m_nodes.Single(n => n.GUID == guid).ParentGUID;
        }

        /// <summary>The newest version of the document, or null when it has none.</summary>
        public ELODocVersion GetDocumentWorkVersion(string objectId)
        {
            return m_versions[objectId].LastOrDefault();
        }

        public void StoreDocumentVersion(ELOStoreDocumentOptions opts, ELOTransferStatus status)
        {
            MemoryStream content = new MemoryStream();
            opts.FileStream.CopyTo(content);
            m_versions[opts.ObjectID].Add(new ELODocVersion
            {
                Extension = Path.GetExtension(opts.FileName).TrimStart('.'),
                Content = content.ToArray()
            });
        }

        public Color[] GetColorList()
        {
            return m_colors.ToArray();
        }

        public int LookupMaskName(string maskName)
        {
            return m_masks[maskName];
        }
    }
}

namespace Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects
{
    public class ELORepositoryNode
    {
        public string GUID { get; set; }
        public string ParentGUID { get; set; }
        public string ShortName { get; set; }
        public int Type { get; set; }
        public int MaskID { get; set; }
        public int ColorID { get; set; }
        public ELODocVersion DocVersion { get; set; }

        internal ELORepositoryNode Copy()
        {
            return (ELORepositoryNode)MemberwiseClone();
        }
    }

    public class ELODocVersion
    {
        public string Extension { get; set; }
        public byte[] Content { get; set; }
    }

    public class ELOStoreDocumentOptions
    {
        public Stream FileStream { get; set; }
        public string FileName { get; set; }
        public string ObjectID { get; set; }
    }

    public class ELOTransferStatus
    {
    }
}

namespace Belveza.Runtime.Wrappers.ELOIndexServerBS.Scripting
{
    public class ELOScript
    {
        public string ObjectID { get; set; }
        public string SourceCode { get; set; }
    }

    public class ELOScriptManager
    {
        private readonly IXWrapper m_ix;

        public ELOScriptManager(IXWrapper ix)
        {
            m_ix = ix;
        }

        /// <summary>The document's script, read from its work version; null when it has no version.</summary>
        public ELOScript RefreshScript(ELORepositoryNode node)
        {
            ELODocVersion version = m_ix.GetDocumentWorkVersion(node.GUID);
            if (version == null)
                return null;
            return new ELOScript { ObjectID = node.GUID, SourceCode = System.Text.Encoding.Default.GetString(version.Content) };
        }

        // The client's script engine is a host program and is not rebuilt: this only keeps what it
        // was asked to run.
        public string LastRunScript { get; private set; }
        public object LastRunHost { get; private set; }

        public void RunScript(string shortName, System.IntPtr owner, object host)
        {
            LastRunScript = shortName;
            LastRunHost = host;
        }
    }
}
