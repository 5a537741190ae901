/*
 * One loaded plugin entry, pairing the plugin instance with the path of the file it came from.
 */
using PluginInterface;
namespace Types
{
    public class AvailablePlugin
    {
        private IPlugin _instance = null;
        private string _assemblyPath = string.Empty;
        public IPlugin Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }
        public string AssemblyPath
        {
            get { return _assemblyPath; }
            set { _assemblyPath = value; }
        }
        public override string ToString()
        {
            // Lists show the plugin's Name; without an instance, the entry's own full type name is
            // shown instead.
            if (_instance != null)
                return _instance.Name;

            return base.ToString();
        }
    }
}
