using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;

namespace PluginInterface
{
    /// <summary>
    /// Lets a plugin add menu items; each entry in MenuParents is presumably matched with the item
    /// at the same index.
    /// </summary>
    public interface IMenuPlugin
    {
        /// <summary>
        /// Definierar vilken del av menyn som meny-objekten ska placeras i.
        /// <value>MenyDel</value>
        /// </summary>
        MenuParent[] MenuParents
        {
            get;
        }
        /// <summary>
        /// Huvudmenyobjekt som pluginen skapar
        /// </summary>
        ToolStripMenuItem[] MenuItems
        {
            get;
        }
    }
    /// <summary>
    /// Bestämmer var i huvudmenyn som SubMenu ska läggas till
    /// </summary>
    public enum MenuParent
    {
        FileMenu,
        WindowMenu,
        AboutMenu
    }
}
