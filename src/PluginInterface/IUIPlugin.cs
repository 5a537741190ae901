/*
 * Contract for a plugin that shows a dockable window. The host supplies the DockPanel. The plugin
 * exposes its content, icon, category and caption, plus show, close and hide, and a lookup used
 * when restoring a saved layout.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Drawing;

namespace PluginInterface
{
    public interface IUIPlugin : IPlugin
    {
        DockPanel DockPanel
        {
            get;
            set;
        }
        DockContent MainInterface
        {
            get;
        }
        Icon Icon
        {
            get;
        }
        UIPluginCategory Category
        {
            get;
        }
        string Caption
        {
            get;
        }
        void Show(DockState dockState);
        void Close();
        void Hide();
        IDockContent GetInstanceFromPersistentString(string persistentString);
    }
    public enum RootNode
    {
        CustomerTools,
        AdminTools,
        DriftTools,
        InternalTools
    };
    /// <summary>
    /// Each Description attribute carries the category's descriptive text, which can be read
    /// through reflection; None is the value UIPluginBase reports by default.
    /// </summary>
    public enum UIPluginCategory
    {
        [System.ComponentModel.Description("Verktyg")]
        CustomerTools,
        [System.ComponentModel.Description("Administratörsverktyg")]
        AdministratorTools,
        [System.ComponentModel.Description("Driftverktyg")]
        DriftTools,
        [System.ComponentModel.Description("CYDEMEX-Interna verktyg")]
        InternalTools,
        [System.ComponentModel.Description("Övrigt")]
        OtherTools,
        [System.ComponentModel.Description("[INGET]")]
        None
    }
}
