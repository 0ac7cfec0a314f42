/*
 * Shows the code editor window as a single modeless instance backed by a ScriptExplorer. A shared
 * lock guards the static reference: ShowCodeEditor creates and shows the window once and later
 * only activates it, and the Closed handler clears the reference so the next call builds a new
 * window.
 */
using System;
using Belveza.Forms.Wpf.IDE;
using System.Windows.Forms.Integration;

namespace ECMCommander.UI.Wpf
{
    public static class WPFUIHelper
    {
        private static object m_codeEditorSyncObject = new object();
        private static SimpleCodeEditor m_codeEditorSingleton = null;

        public static void ShowCodeEditor()
        {
            lock (m_codeEditorSyncObject)
            {
                if (m_codeEditorSingleton == null)
                {
                    SimpleCodeEditor sce = new SimpleCodeEditor(new CodeEditorSettings() { ScriptExplorer = new ScriptExplorer() });
                    // Enables keyboard input for the WPF window when it runs alongside Windows
                    // Forms.
                    ElementHost.EnableModelessKeyboardInterop(sce);
                    sce.Closed += Sce_Closed;
                    m_codeEditorSingleton = sce;
                    sce.Show();
                }
                else
                {
                    m_codeEditorSingleton.Activate();
                }
            }
        }

        /// <summary>
        /// Clearing the reference under the same lock makes the next ShowCodeEditor create a fresh
        /// editor instead of activating a closed one.
        /// </summary>
        private static void Sce_Closed(object sender, EventArgs e)
        {
            lock (m_codeEditorSyncObject)
            {
                m_codeEditorSingleton = null;
            }
        }
    }
}
