namespace PluginInterface.Batch
{
}
