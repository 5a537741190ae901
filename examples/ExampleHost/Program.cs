/*
 * Builds a Windows Forms main window with a dock panel and File, Window and About menus, loads
 * plugins through the host's services and wires each plugin in by the interfaces its instance
 * implements. UI plugins get the dock panel, menu plugins add items under the menus they name, and
 * main extensions add controls to the form. Then either the plugin named by a /plugin: argument is
 * started, or every UI plugin is shown as a document. The message loop runs until the window
 * closes, and the plugins are closed after that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PluginInterface;
using PluginServices;
using Types;
using WeifenLuo.WinFormsUI.Docking;

namespace ExampleHost
{
    /// <summary>
    /// The host's part: keeps the start-up state and starts plugins by name.
    /// </summary>
    public class ExampleHost : PluginHostBase
    {
        /// <summary>
        /// Created with this host, so the services object can hand the host to the plugins it
        /// loads.
        /// </summary>
        private readonly PluginServicesBase _services;

        public ExampleHost()
        {
            _services = new PluginServicesBase(this);
        }

        public override IPluginServices PluginServices
        {
            get { return _services; }
        }

        /// <summary>
        /// Returns the rest of the first argument that begins with startsWith, for example "Hello"
        /// from "/plugin:Hello" with "/plugin:". Later matches are ignored, and it returns null
        /// when no argument matches or args is empty.
        /// </summary>
        public override string GetPartialArg(string startsWith, string[] args)
        {
            foreach (string arg in args)
            {
                if (arg.StartsWith(startsWith))
                {
                    return arg.Substring(startsWith.Length);
                }
            }
            return null;
        }

        public override bool StartPluginByName(string Name)
        {
            AvailablePlugin plugin = PluginServices.AvailablePlugins.Find(Name);
            if (plugin == null)
            {
                return false;
            }
            // A plugin that is found but is not a UI plugin still counts as started: nothing is
            // shown and the method returns true.
            IUIPlugin uiPlugin = plugin.Instance as IUIPlugin;
            if (uiPlugin != null)
            {
                uiPlugin.Show(DockState.Document);
            }
            return true;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Starts every plugin beside the program; /plugin:NAME shows only that plugin's window.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            ExampleHost host = new ExampleHost();
            // Arguments and run mode are set before FindPlugins, so they are already in place when
            // the plugins are loaded.
            host.Arguments = args;
            host.RunMode = RunMode.GUI;
            host.PluginServices.FindPlugins();

            Form window = new Form();
            window.Text = "Example host";
            window.Size = new Size(800, 600);
            DockPanel dockPanel = new DockPanel();
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.Theme = new PlainTheme();
            window.Controls.Add(dockPanel);
            MenuStrip menuStrip = new MenuStrip();
            Dictionary<MenuParent, ToolStripMenuItem> menus = new Dictionary<MenuParent, ToolStripMenuItem>();
            menus[MenuParent.FileMenu] = new ToolStripMenuItem("File");
            menus[MenuParent.WindowMenu] = new ToolStripMenuItem("Window");
            menus[MenuParent.AboutMenu] = new ToolStripMenuItem("About");
            menuStrip.Items.AddRange(new ToolStripItem[] { menus[MenuParent.FileMenu], menus[MenuParent.WindowMenu], menus[MenuParent.AboutMenu] });
            window.Controls.Add(menuStrip);
            window.MainMenuStrip = menuStrip;

            List<IUIPlugin> uiPlugins = new List<IUIPlugin>();
            foreach (AvailablePlugin plugin in host.PluginServices.AvailablePlugins)
            {
                IUIPlugin uiPlugin = plugin.Instance as IUIPlugin;
                if (uiPlugin != null)
                {
                    // The panel is assigned here, before any Show call below, so every UI plugin
                    // has a panel to dock into.
                    uiPlugin.DockPanel = dockPanel;
                    uiPlugins.Add(uiPlugin);
                }
                IMenuPlugin menuPlugin = plugin.Instance as IMenuPlugin;
                if (menuPlugin != null)
                {
                    // MenuItems and MenuParents are parallel arrays, so MenuParents needs at least
                    // as many entries as MenuItems.
                    for (int i = 0; i < menuPlugin.MenuItems.Length; i++)
                    {
                        menus[menuPlugin.MenuParents[i]].DropDownItems.Add(menuPlugin.MenuItems[i]);
                    }
                }
                IMainExtension extension = plugin.Instance as IMainExtension;
                if (extension != null)
                {
                    window.Controls.AddRange(extension.Controls);
                }
            }

            string pluginName = host.GetPartialArg("/plugin:", args);
            // The return value is ignored. If the name matches no plugin, no window is shown,
            // although the plugins' menu items are still in place.
            if (pluginName != null)
            {
                host.StartPluginByName(pluginName);
            }
            else
            {
                uiPlugins.ForEach(uiPlugin => uiPlugin.Show(DockState.Document));
            }

            // Blocks until the window closes. ClosePlugins runs only after that.
            Application.Run(window);
            host.PluginServices.ClosePlugins();
        }
    }
}
