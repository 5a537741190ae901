/*
 * A UI plugin whose dockable window holding a text box is built on the first read of MainInterface
 * and then reused. Initialize makes one Window-menu item that shows that window as a document, and
 * a status strip with the plugin's name and version that the host adds to its main form. MenuItems
 * and Controls stay null until Initialize has run. MenuParents and MenuItems pair up by index.
 */
using System.Windows.Forms;
using PluginInterface;
using WeifenLuo.WinFormsUI.Docking;

namespace Plugin.Hello
{
    /// <summary>
    /// A plugin with a dockable window, a menu item that shows it and a status line for the host.
    /// </summary>
    public class HelloPlugin : UIPluginBase, IMenuPlugin, IMainExtension
    {
        private DockContent _window;
        private ToolStripMenuItem[] _menuItems;
        private Control[] _controls;

        public override string Name { get { return "Hello"; } }
        public override string Description { get { return "Says hello in a window of its own"; } }
        public override string Author { get { return "Example"; } }
        public override string Caption { get { return "Hello"; } }

        public override DockContent MainInterface
        {
            get
            {
                if (_window == null)
                {
                    _window = new DockContent();
                    _window.Text = Caption;
                    // With HideOnClose, closing the window hides it instead of disposing it, so
                    // the menu item can show the same window again.
                    _window.HideOnClose = true;
                    TextBox text = new TextBox();
                    text.Multiline = true;
                    text.Dock = DockStyle.Fill;
                    text.Text = "Hello from " + Name + ".";
                    _window.Controls.Add(text);
                }
                return _window;
            }
        }

        public MenuParent[] MenuParents
        {
            // A new array on each read. Its single entry pairs with the single menu item at index
            // 0.
            get { return new MenuParent[] { MenuParent.WindowMenu }; }
        }

        public ToolStripMenuItem[] MenuItems
        {
            get { return _menuItems; }
        }

        public Control[] Controls
        {
            get { return _controls; }
        }

        public override void Initialize()
        {
            _menuItems = new ToolStripMenuItem[]
            {
                new ToolStripMenuItem(Caption, null, (sender, e) => Show(DockState.Document))
            };
            StatusStrip status = new StatusStrip();
            status.Items.Add(new ToolStripStatusLabel(Name + " " + Version));
            _controls = new Control[] { status };
        }

        public override void Dispose()
        {
            // The window exists only if MainInterface was ever read, so a plugin that was never
            // shown has nothing to dispose here.
            if (_window != null)
            {
                _window.Dispose();
            }
        }
    }
}
