/*
 * Discovers, keeps and releases plugins for a host. FindPlugins first disposes the current list,
 * then scans a folder for candidate assemblies. In each one it creates the public concrete IPlugin
 * types, gives them the host and initializes them, keeping only those whose Initialize succeeds.
 * Additions, clearing and lookups all lock the list object.
 */
using System;
using System.Collections.Generic;
using PluginInterface;
using System.IO;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using Types;
using System.Xml.Serialization;

namespace PluginServices
{
    public class PluginServicesBase : IPluginServices
    {
        protected IPluginHost _host;
        protected AvailablePlugins _availablePlugins = new AvailablePlugins();
        public PluginServicesBase(IPluginHost host)
        {
            _host = host;
        }
        public AvailablePlugins AvailablePlugins
        {
            get { return _availablePlugins; }
        }
        public void FindPlugins()
        {
            FindPlugins(AppDomain.CurrentDomain.BaseDirectory);
        }
        public void ClosePlugins()
        {
            lock (_availablePlugins)
            {
                foreach (AvailablePlugin p in _availablePlugins)
                {
                    // Each plugin is disposed before the list is cleared, so no plugin kept by one
                    // scan outlives the next scan or close.
                    p.Instance.Dispose();
                    p.Instance = null;
                }
                _availablePlugins.Clear();
            }
        }
        /// <summary>
        /// Replaces the whole plugin list, disposing the plugins it held. Only the given folder and
        /// its direct "Plugin.*" subfolders are scanned, and only "Plugin.*" files ending in ".dll"
        /// are loaded.
        /// </summary>
        public void FindPlugins(string Path)
        {

            ClosePlugins();
            List<string> Dirs = new List<string>();
            Dirs.Add(Path);
            // Example: under root, the folders root\Plugin.Reports and root\Plugin.Tools are
            // scanned too, but root\Other and any deeper folders are not.
            Dirs.AddRange(Directory.GetDirectories(Path, "Plugin.*", SearchOption.TopDirectoryOnly));
            foreach (string directory in Dirs)
            {
                string[] pluginFiles = Directory.GetFiles(directory, "Plugin.*", SearchOption.TopDirectoryOnly);
                foreach (string pluginFile in pluginFiles)
                {
                    FileInfo pluginFileInfo = new FileInfo(pluginFile);
                    // Extension includes the dot and the comparison is case-sensitive, so
                    // Plugin.A.dll loads while Plugin.A.DLL and Plugin.A.pdb are skipped.
                    if (pluginFileInfo.Extension.Equals(".dll"))
                    {
                        LoadPlugin(pluginFileInfo);
                    }
                }
            }
        }
        private void LoadPlugin(FileInfo fileInfo)
        {
            // Any failure while loading the file or listing its types is swallowed, and the scan
            // moves on to the next file.
            try
            {
                Assembly pluginAssembly = Assembly.LoadFrom(fileInfo.FullName);
                LoadPlugin(fileInfo, pluginAssembly);


            }
            catch
            { }
        }
        private void LoadPlugin(FileInfo fileInfo, Assembly pluginAssembly)
        {
            foreach (Type ExportedPluginType in pluginAssembly.GetTypes())
            {
                if (ExportedPluginType.IsPublic)
                {
                    if (!ExportedPluginType.IsAbstract)
                    {
                        // The interface is matched by its full name, ignoring case, rather than by
                        // Type identity.
                        Type typeInterface = ExportedPluginType.GetInterface("PluginInterface.IPlugin", true);

                        if (typeInterface != null)
                        {
                            AvailablePlugin plugin = new AvailablePlugin();
                            plugin.AssemblyPath = fileInfo.FullName;
                            // Construction and the Host assignment sit outside the inner try. An
                            // exception here reaches the outer catch and ends the scan of this
                            // assembly's remaining types, while plugins already added stay in the
                            // list.
                            plugin.Instance = (IPlugin)Activator.CreateInstance(ExportedPluginType);
                            plugin.Instance.Host = _host;
                            #region Exception Handling = LoadPlugin --> Activator Failed
                            try
                            {
                                plugin.Instance.Initialize();
                                lock (_availablePlugins)
                                {
                                    _availablePlugins.Add(plugin);
                                }
                            }
                            catch
                            {
                                // A plugin whose Initialize throws is not added; Dispose is
                                // attempted on it and any exception from that is ignored.
                                try
                                {
                                    plugin.Instance.Dispose();
                                }
                                catch { }
                            }
                            #endregion
                        }
                    }
                }
            }
        }
        public IPlugin GetInstance(Type type)
        {
            lock (_availablePlugins)
            {
                foreach (AvailablePlugin p in _availablePlugins)
                {
                    // Exact runtime type match, so asking for a base type or an interface finds
                    // nothing; the first match is returned.
                    if (p.Instance.GetType().Equals(type))
                    {
                        return p.Instance;
                    }
                }
                return null;
            }
        }
    }
}
