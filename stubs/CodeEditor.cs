// Stand-in for the code editor library: a plain window with the script explorer beside a text box.
// Ctrl+S saves the open document, F5 runs it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belveza.Forms.Wpf.IDE.Interfaces;

namespace Belveza.Forms.Wpf.IDE.Interfaces
{
    public delegate void ScriptDocumentEventHandler(object sender, IScriptDocument doc);

    public interface IScriptDocument : IComparable<IScriptDocument>
    {
        string FileName { get; set; }
        string ScriptCode { get; set; }
        IScriptSite ScriptSite { get; set; }
        void Save();
    }

    public interface IScriptSite
    {
        bool CanRun(IScriptDocument doc);
        void Run(IScriptDocument doc);
    }

    public interface IScriptExplorer
    {
        string[] ExtensionFilter { get; set; }
        event ScriptDocumentEventHandler OpenDocument;
    }
}

namespace Belveza.Forms.Wpf.IDE
{
    public class CodeEditorSettings
    {
        public IScriptExplorer ScriptExplorer { get; set; }
    }

    public class SimpleCodeEditor : Window
    {
        private readonly TextBox m_code = new TextBox { AcceptsReturn = true, AcceptsTab = true };
        private IScriptDocument m_doc = null;

        public SimpleCodeEditor(CodeEditorSettings settings)
        {
            FrameworkElement explorer = (FrameworkElement)settings.ScriptExplorer;
            explorer.Width = 250;
            DockPanel.SetDock(explorer, Dock.Left);
            DockPanel panel = new DockPanel();
            panel.Children.Add(explorer);
            panel.Children.Add(m_code);
            Content = panel;
            settings.ScriptExplorer.OpenDocument += OpenDocument;
            KeyDown += Editor_KeyDown;
        }

        private void OpenDocument(object sender, IScriptDocument doc)
        {
            m_doc = doc;
            Title = doc.FileName;
            m_code.Text = doc.ScriptCode;
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_doc == null)
                return;
            if (e.Key == Key.S && Keyboard.Modifiers == ModifierKeys.Control)
            {
                m_doc.ScriptCode = m_code.Text;
                m_doc.Save();
            }
            else if (e.Key == Key.F5 && m_doc.ScriptSite.CanRun(m_doc))
            {
                m_doc.ScriptSite.Run(m_doc);
            }
        }
    }
}
