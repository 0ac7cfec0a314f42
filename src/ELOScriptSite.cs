/*
 * Lets the IDE run ELO script documents: only ELOScriptDocument instances are accepted, and only
 * those whose parent marks them as Windows-client scripts are executed by name through the script
 * manager.
 */
using System;
using Belveza.Forms.Wpf.IDE.Interfaces;
using static ECMCommander.Interfaces.AppEngine;
using DevExpress.XtraEditors;

namespace ECMCommander.UI.Wpf
{
    public class ELOScriptSite : IScriptSite
    {
        #region IScriptSite Members

        public bool CanRun(IScriptDocument doc)
        {
            return doc is ELOScriptDocument;
        }

        public void Run(IScriptDocument doc)
        {
            // The cast relies on CanRun having been checked first; another document type would
            // throw here.
            ELOScriptDocument scriptDoc = (ELOScriptDocument)doc;
            if (scriptDoc.IsWinClientScript)
                IXWrapperInterface.ScriptManager.RunScript(scriptDoc.RepNode.ShortName, IntPtr.Zero, ScriptHostObject);
            else
                XtraMessageBox.Show("Skript muss sich im ELOScripts Ordner befinden");
        }

        #endregion
    }
}
