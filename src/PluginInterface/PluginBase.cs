using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using PluginInterface;


namespace PluginInterface
{
    /// <summary>
    /// Base for plugins; subclasses supply the name, description, author, start-up and shutdown.
    /// </summary>
    public abstract class PluginBase : IPlugin
    {
        #region Constants
        protected const string ConstCustomerNode = "nodeCustomer";
        protected const string ConstAdminNode = "nodeAdmin";
        protected const string ConstDriftNode = "nodeDrift";
        protected const string ConstInternalNode = "nodeInternal";
        #endregion
        #region Variables
        protected IPluginHost host = null;
        protected System.Windows.Forms.TreeView mainTree = null;
        #endregion
        #region Pluginstuff
        /// <summary>
        /// Namn på pluginen
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// Beskrivning av pluginen
        /// </summary>
        public abstract string Description { get; }
        /// <summary>
        /// Upphovsman till pluginen
        /// </summary>
        public abstract string Author { get; }
        /// <summary>
        /// Metoden som anropas vid uppstart av pluginen
        /// </summary>
        public abstract void Initialize();
        /// <summary>
        /// Metoden som anropas vid avslutning av pluginen
        /// </summary>
        public abstract void Dispose();
        /// <summary>
        /// Referensen till huvudapplikationen (värden)
        /// </summary>
        public virtual IPluginHost Host
        {
            get { return host; }
            set { host = value; }
        }
        /// <summary>
        /// Hämtar informationen om versionsnumret från Plugin-assemblyn
        /// </summary>
        /// <remarks>
        /// Manuellt angiven information i AssemblyInformation.cs som genereras av Visual Studio .NET
        /// </remarks>
        public virtual string Version
        {
            get
            {
                return GetType().Assembly.GetName().Version.ToString();
            }
        }
        /// <summary>
        /// En variabel som anger om Pluginen körs i ett pluginbart program,
        /// alltså värd-applikation.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsInPluginEnvironment
        {
            // True as soon as a host has been assigned; the loader does this before Initialize.
            get { return (this.Host != null); }
        }
        #endregion
    }
}
