using System;
using System.ComponentModel;
using PluginInterface;

namespace PluginInterface
{
    /// <summary>
    /// Flags, so several modes can be combined; each value is a separate bit.
    /// </summary>
    [Flags]
    public enum RunMode
    {
        GUI = 0x0001,
        Batch = 0x0002,
        Focus = 0x0004,
        CydemexRekrytKonfiguration = 0x0008,
        CydemexRekrytWebServicesKonfiguration = 0x0010,
        RemotingSetup = 0x0020,
        CydemexTidTerminalKonfiguration = 0x0040
    }
    // ******************************************************
    // The plugin object is required to implement this interface
    // ******************************************************
    public interface IPlugin
    {
        /// <summary>
        /// Reference until huvudapplikationen (värden)
        /// </summary>
        IPluginHost Host
        {
            get;
            set;
        }
        /// <summary>
        /// Namn på Pluginen
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Beskrivning av Plugin-objektet
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Upphovsman till Plugin-objektet
        /// </summary>
        string Author { get; }
        /// <summary>
        /// Version på Plugin-objektet
        /// </summary>
        string Version { get; }
        /// <summary>
        /// Indikerar om Plugin-objektet befinner sig i Host-applikationen 
        /// </summary>
        bool IsInPluginEnvironment { get; }
        /// <summary>
        /// Kallas av applikationen värden vid uppstart av pluginen
        /// </summary>
        void Initialize();
        /// <summary>
        /// Kallas av applikationen värden för städning
        /// </summary>
        void Dispose();
    }
}
