/*
 * Plugin discovery and lifetime contract: scan a folder, close all plugins, and look one up by
 * type.
 */
using System;
using PluginInterface;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Types;
namespace PluginServices
{
    public interface IPluginServices
    {
        AvailablePlugins AvailablePlugins { get; }
        void FindPlugins();
        void FindPlugins(string Path);
        void ClosePlugins();
        IPlugin GetInstance(Type type);
    }
}
