using System;
using PluginInterface;
using PluginServices;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

// The tests share plugin counters and Windows Forms state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    /// A host as an application builds it: PluginHostBase with a PluginServicesBase of its own.
    /// </summary>
    public class TestHost : PluginHostBase
    {
        private readonly PluginServicesBase _services;

        public TestHost()
        {
            _services = new PluginServicesBase(this);
        }

        public override IPluginServices PluginServices
        {
            get { return _services; }
        }

        public override string GetPartialArg(string startsWith, string[] args)
        {
            return null;
        }

        public override bool StartPluginByName(string Name)
        {
            return false;
        }
    }

    /// <summary>
    /// Loaded by FindPlugins from this assembly; refuses to start without a host.
    /// </summary>
    public class SamplePlugin : PluginBase
    {
        public static int DisposeCount;

        public override string Name { get { return "Sample"; } }
        public override string Description { get { return "Works"; } }
        public override string Author { get { return "Tests"; } }

        public override void Initialize()
        {
            if (Host == null)
            {
                throw new InvalidOperationException("No host before Initialize");
            }
        }

        public override void Dispose()
        {
            DisposeCount++;
        }
    }

    /// <summary>
    /// Loaded by FindPlugins from this assembly; its start-up always fails.
    /// </summary>
    public class FailingPlugin : PluginBase
    {
        public static int DisposeCount;

        public override string Name { get { return "Failing"; } }
        public override string Description { get { return "Throws in Initialize"; } }
        public override string Author { get { return "Tests"; } }

        public override void Initialize()
        {
            throw new InvalidOperationException("Broken plugin");
        }

        public override void Dispose()
        {
            DisposeCount++;
        }
    }

    /// <summary>
    /// Loaded by FindPlugins from this assembly; its window is made when first asked for.
    /// </summary>
    public class SampleUIPlugin : UIPluginBase
    {
        private DockContent _window;

        public override string Name { get { return "SampleUI"; } }
        public override string Description { get { return "A dockable window"; } }
        public override string Author { get { return "Tests"; } }

        public override DockContent MainInterface
        {
            get { return _window ?? (_window = new SampleWindow()); }
        }

        public override void Initialize()
        {
        }

        public override void Dispose()
        {
        }
    }

    public class SampleWindow : DockContent
    {
    }
}
