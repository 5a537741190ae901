using PluginInterface;
namespace PluginInterface.Batch
{
    /// <summary>
    /// Callback for batch task progress, start, completion and abort.
    /// </summary>
    public delegate void BatchTaskEvent(object sender, BatchTaskEventArgs args);
}
namespace PluginInterface
{
    /// <summary>
    /// Pluginevent som kan triggas av huvudapplikationen.
    /// </summary>
    public delegate void PluginEvent(object sender, PluginEventArgs e);
}
