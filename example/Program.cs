using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using ECMCommander.Interfaces;
using ECMCommander.UI.Wpf;

/// <summary>
/// Does the host program's part: fills the stand-in archive with a script area, sets the
/// program's services and opens the script editor until it is closed.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        IXWrapper ix = new IXWrapper();
        ix.Add(null, "(E10E1000-E100-E100-E100-E10E10E10E00)", "Scripts", 1, "ELOScripts", Color.Black);
        ix.Add("(E10E1000-E100-E100-E100-E10E10E10E00)", "(E10E1000-E100-E100-E100-E10E10E10E13)", "ELOScripts", 1, "ELOScripts", Color.Blue);
        ELORepositoryNode script = ix.Add("(E10E1000-E100-E100-E100-E10E10E10E13)", "(" + Guid.NewGuid().ToString().ToUpper() + ")", "Hello", 254, "ELOScripts", Color.DarkGreen);
        ix.StoreDocumentVersion(new ELOStoreDocumentOptions
        {
            ObjectID = script.GUID, FileName = "Script.vbs", FileStream = new MemoryStream(Encoding.Default.GetBytes("MsgBox \"Hello\""))
        }, new ELOTransferStatus());
        AppEngine.IXWrapperInterface = ix;

        Application app = new Application();
        WPFUIHelper.ShowCodeEditor();
        app.Run();
    }
}
