using System.Windows.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// The running program's services, set by whoever starts it.
    /// </summary>
    public static class AppEngine
    {
        public static IXWrapper IXWrapperInterface { get; set; }

        /// <summary>The object handed to the scripts that are run.</summary>
        public static object ScriptHostObject { get; set; }

        public static ImageList TreeViewImages { get; set; }
    }
}
