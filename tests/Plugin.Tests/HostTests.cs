/*
 * Checks that handlers added through a plugin's Host reference receive the sender and arguments
 * passed to FireEvent, and that a removed handler is not called. It also checks that
 * IsInPluginEnvironment follows whether Host is set, and that Version reports the version of the
 * assembly holding the plugin.
 */
using PluginInterface;
using Xunit;

namespace Plugin.Tests
{
    public class HostTests
    {
        [Fact]
        public void HostEventsReachTheHandlersStillAdded()
        {
            TestHost host = new TestHost();
            // Fired before any handler is added, so the test expects FireEvent to do nothing and
            // not throw when no handler is attached.
            host.FireEvent(this, new PluginEventArgs());
            host.PluginServices.FindPlugins();
            IPlugin plugin = host.GetInstance(typeof(SamplePlugin));
            object seenSender = null;
            object seenTag = null;
            int removedCalls = 0;
            PluginEvent removed = (sender, e) => removedCalls++;
            plugin.Host.PluginEvent += (sender, e) => { seenSender = sender; seenTag = e.Tag; };
            plugin.Host.PluginEvent += removed;
            // The handler is added and then removed, so removedCalls must stay 0 while the first
            // handler still runs.
            plugin.Host.PluginEvent -= removed;

            host.FireEvent(this, new PluginEventArgs { Tag = "tag" });

            Assert.Same(this, seenSender);
            Assert.Equal("tag", seenTag);
            Assert.Equal(0, removedCalls);
        }

        [Fact]
        public void PluginShowsItsOwnAssemblyVersionAndWhetherItHasAHost()
        {
            SamplePlugin plugin = new SamplePlugin();

            Assert.False(plugin.IsInPluginEnvironment);
            plugin.Host = new TestHost();
            Assert.True(plugin.IsInPluginEnvironment);
            // The version comes from the assembly that declares SamplePlugin, which is this test
            // assembly.
            Assert.Equal("2.3.0.0", plugin.Version);
        }
    }
}
