/*
 * Tests of the script area against the in-memory archive wrapper. The constructor makes the
 * wrapper the program's service in AppEngine and fills it with a root folder, a client folder and
 * a script document, all of mask ELOScripts, plus a document of mask Basis directly under the
 * root. Each test then drives ArchiveTree, ELOScriptDocument, ELOScriptSite or
 * ELORepositoryNodeUIHelper against that archive and reads the results back through the wrapper.
 * AppEngine is static, so each test's constructor replaces the wrapper that every other reader
 * sees.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Scripting;
using ECMCommander.Interfaces;
using ECMCommander.UI.Wpf;
using ECMCommanderUI;
using Xunit;

public class ScriptAreaTests
{
    const string Root = "(E10E1000-E100-E100-E100-E10E10E10E00)";
    const string ClientFolder = "(E10E1000-E100-E100-E100-E10E10E10E13)";
    readonly IXWrapper m_ix = new IXWrapper();
    readonly ELORepositoryNode m_script, m_other;

    // The script area as ScriptExplorer expects it, and an entry of another mask.
    public ScriptAreaTests()
    {
        // ArchiveTree reads the archive through AppEngine.IXWrapperInterface, so this has to be
        // set before any tree is expanded.
        AppEngine.IXWrapperInterface = m_ix;
        // Colours get indexes in the order they are first added: Black 0, Blue 1, Red 2, Green 3.
        // Masks are numbered the same way: ELOScripts 0, Basis 1.
        m_ix.Add(null, Root, "Scripts", 1, "ELOScripts", Color.Black);
        m_ix.Add(Root, ClientFolder, "Client", 1, "ELOScripts", Color.Blue);
        // Type 254 makes this a document, so ArchiveTree does not look for entries below it.
        m_script = m_ix.Add(ClientFolder, "(S1)", "Start", 254, "ELOScripts", Color.Red);
        Store(m_script.GUID, "Script.vbs", "MsgBox 1");
        // This entry sits beside the client folder but has mask 1, so a tree filtered on
        // ELOScripts skips it.
        m_other = m_ix.Add(Root, "(S2)", "Other", 254, "Basis", Color.Green);
        Store(m_other.GUID, "Script.js", "x");
    }

    void Store(string guid, string fileName, string code)
    {
        m_ix.StoreDocumentVersion(new ELOStoreDocumentOptions
        {
            ObjectID = guid, FileName = fileName, FileStream = new MemoryStream(Encoding.Default.GetBytes(code))
        }, new ELOTransferStatus());
    }

    /// <summary>
    /// RefreshScript gives null for a node without a stored version, so this is only used on nodes
    /// that have one.
    /// </summary>
    ELOScriptDocument Open(ELORepositoryNode node)
    {
        return new ELOScriptDocument(node, m_ix.ScriptManager.RefreshScript(node));
    }

    [Fact]
    public void TreeShowsMaskedEntriesInTheirColoursAndRaisesTheSelectedNode()
    {
        // Set up as ScriptExplorer's constructor sets it up.
        ArchiveTree tree = new ArchiveTree();
        tree.RootObjectID = Root;
        tree.ColorList = m_ix.GetColorList();
        tree.FilterMask = m_ix.LookupMaskName("ELOScripts");
        // Only the children of Root are added, not Root itself. Client has mask 0 and type 1, so
        // it is shown and its child Start is added. Other has mask 1 and is skipped, which leaves
        // a single node on each level.
        tree.Expand();
        ELORepositoryNode selected = null;
        tree.NodeSelected += (s, n) => selected = n;

        var folder = Assert.Single(tree.Nodes.Cast<System.Windows.Forms.TreeNode>());
        var script = Assert.Single(folder.Nodes.Cast<System.Windows.Forms.TreeNode>());
        Assert.Equal(new[] { "Client", "Start" }, new[] { folder.Text, script.Text });
        // Each ForeColor is ColorList[ColorID]: Client has ColorID 1, which gives Blue, and Start
        // has ColorID 2, which gives Red.
        Assert.Equal(new[] { Color.Blue, Color.Red }, new[] { folder.ForeColor, script.ForeColor });

        // The tree gets a window handle so that setting SelectedNode raises AfterSelect, and
        // OnAfterSelect passes the node's Tag to NodeSelected.
        tree.CreateControl();
        tree.SelectedNode = script;
        Assert.Equal(m_script.GUID, selected.GUID);
    }

    [Fact]
    public void OpenedScriptShowsItsCodeAndSavesAnEditAsNewVersion()
    {
        ELOScriptDocument doc = Open(m_script);
        // The stored file was Script.vbs, but the document's name is built from the entry's
        // ShortName plus the version's extension.
        Assert.Equal("Start.vbs", doc.FileName);
        Assert.Equal("MsgBox 1", doc.ScriptCode);

        ELODocVersion before = m_ix.GetDocumentWorkVersion(m_script.GUID);
        doc.ScriptCode = "MsgBox 2 ä";
        // Setting ScriptCode does not change what the getter returns; only Save makes the new text
        // visible.
        Assert.Equal("MsgBox 1", doc.ScriptCode);
        doc.Save();

        ELODocVersion after = m_ix.GetDocumentWorkVersion(m_script.GUID);
        // Save adds a version instead of replacing one, and the work version is the newest in the
        // list.
        Assert.NotSame(before, after);
        Assert.Equal("vbs", after.Extension);
        // The non-ASCII character checks that the saved text reads back unchanged through
        // RefreshScript's Encoding.Default decoding.
        Assert.Equal("MsgBox 2 ä", m_ix.ScriptManager.RefreshScript(m_script).SourceCode);
        Assert.Equal("MsgBox 2 ä", doc.ScriptCode);
    }

    [Fact]
    public void ScriptWithoutObjectIdIsNotStoredAndWithoutVersionIsNamedVbs()
    {
        // This entry has no stored version, and the ELOScript built by hand has no ObjectID.
        ELORepositoryNode empty = m_ix.Add(ClientFolder, "(S3)", "New", 254, "ELOScripts", Color.Red);
        ELOScriptDocument doc = new ELOScriptDocument(empty, new ELOScript { SourceCode = "x" });
        Assert.Equal("New.vbs", doc.FileName);
        doc.ScriptCode = "y";
        doc.Save();
        // Without an ObjectID, Save stores nothing: the work version stays null and ScriptCode
        // keeps its first text.
        Assert.Null(m_ix.GetDocumentWorkVersion(empty.GUID));
        Assert.Equal("x", doc.ScriptCode);
    }

    [Fact]
    public void OnlyScriptsInTheClientFolderAreClientScripts()
    {
        // m_script lies in ClientFolder, while m_other lies directly under Root.
        Assert.True(Open(m_script).IsWinClientScript);
        Assert.False(Open(m_other).IsWinClientScript);
    }

    [Fact]
    public void SiteRunsOnlyScriptDocumentsThroughTheScriptManager()
    {
        ELOScriptSite site = new ELOScriptSite();
        ELOScriptDocument doc = Open(m_script);
        Assert.False(site.CanRun(null));
        Assert.True(site.CanRun(doc));

        // A fresh object lets Assert.Same show that Run passed on exactly
        // AppEngine.ScriptHostObject.
        AppEngine.ScriptHostObject = new object();
        site.Run(doc);
        // The entry's ShortName is the name that reaches RunScript.
        Assert.Equal("Start", m_ix.ScriptManager.LastRunScript);
        Assert.Same(AppEngine.ScriptHostObject, m_ix.ScriptManager.LastRunHost);
    }

    [Fact]
    public void FoldersSupportNewFolderAndDeleteDocumentsOnlyDelete()
    {
        // ReadNode returns a copy of the root, whose type 1 makes it a folder; m_script has type
        // 254 and so counts as a document.
        Assert.Equal(ExplorerActions.NewFolder | ExplorerActions.Delete,
            ELORepositoryNodeUIHelper.GetSupportedExplorerActions(m_ix.ReadNode(Root, ReadNodeFlags.RNFLAG_NONE)));
        Assert.Equal(ExplorerActions.Delete, ELORepositoryNodeUIHelper.GetSupportedExplorerActions(m_script));
    }
}
