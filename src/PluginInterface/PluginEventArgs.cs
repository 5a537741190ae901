/*
 * Payload for PluginEvent, carrying a single untyped Tag value.
 */
using PluginInterface;

namespace PluginInterface
{
    public  class PluginEventArgs
    {
        #region Properties
        public object Tag;
        #endregion
    }
}
