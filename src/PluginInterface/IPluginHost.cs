/*
 * Contract a plugin uses to reach its host. It covers plugin services and instance lookup, run
 * mode and arguments, a shared event channel, and starting another plugin by name.
 */
using System;
using PluginInterface;

namespace PluginInterface
{
    // ******************************************************
    // The interface the host application (container) has to implement
    // ******************************************************
    public interface IPluginHost
    {
        PluginServices.IPluginServices PluginServices { get; }
        IPlugin GetInstance(Type type);
        RunMode RunMode { get; set; }
        string[] Arguments { get; set; }
        string GetPartialArg(string startsWith, string[] args);
        void FireEvent(object sender, PluginEventArgs e);
        bool InitLogging();
        event PluginEvent PluginEvent;
        bool StartPluginByName(string Name);
    }
}
