/*
 * Tests plugin loading and lookup. FindPlugins is given a temporary folder holding a copy of this
 * test assembly in a Plugin.Sub subfolder, next to a Plugin.Broken.dll that is not an assembly.
 * Sample must load from the copy, the broken file must be skipped and FailingPlugin must be left
 * out but disposed. A second FindPlugins with no argument reloads from the base directory into the
 * same collection. Lookup works by exact type, by plugin name and by assembly path, and
 * ClosePlugins disposes each plugin and empties the list.
 */
using System;
using System.IO;
using PluginInterface;
using Types;
using Xunit;

namespace Plugin.Tests
{
    public class PluginServicesTests
    {
        /// <summary>
        /// A full path, because it is compared exactly with the AssemblyPath values the services
        /// record.
        /// </summary>
        private static readonly string OwnFile =
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin.Tests.dll"));

        [Fact]
        public void FindPluginsLoadsWorkingPluginsFromTheFolderAndItsPluginSubfolders()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string copy = Path.Combine(folder, "Plugin.Sub", "Plugin.Tests.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(OwnFile, copy);
            // Plain text with a .dll name. The test expects FindPlugins to skip it rather than
            // throw.
            File.WriteAllText(Path.Combine(folder, "Plugin.Broken.dll"), "not an assembly");
            TestHost host = new TestHost();
            int failingDisposed = FailingPlugin.DisposeCount;

            host.PluginServices.FindPlugins(folder);

            AvailablePlugins plugins = host.PluginServices.AvailablePlugins;
            Assert.Equal(copy, plugins.Find("Sample").AssemblyPath);
            Assert.Null(plugins.Find("Failing"));

            host.PluginServices.FindPlugins();

            // The count is read on the collection taken before this second call. A count of 2
            // (Sample and SampleUI, without Failing) shows the same collection was cleared and
            // refilled, not added to.
            Assert.Equal(2, plugins.Count);
            Assert.Equal(OwnFile, plugins.Find("Sample").AssemblyPath);
            Assert.Same(host, plugins.Find("Sample").Instance.Host);
            Assert.Null(plugins.Find("Failing"));
            Assert.True(FailingPlugin.DisposeCount > failingDisposed);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LoadedPluginsAreFoundByExactTypeNameAndPath()
        {
            TestHost host = new TestHost();
            host.PluginServices.FindPlugins();
            AvailablePlugins plugins = host.PluginServices.AvailablePlugins;

            IPlugin sample = host.GetInstance(typeof(SamplePlugin));

            Assert.IsType<SamplePlugin>(sample);
            // Matching is by exact type, so the abstract base every plugin derives from matches
            // nothing.
            Assert.Null(host.GetInstance(typeof(PluginBase)));
            Assert.Same(sample, plugins.Find("Sample").Instance);
            // Find also accepts an assembly's full path in place of a plugin name.
            Assert.Equal(OwnFile, plugins.Find(OwnFile).AssemblyPath);
            Assert.Null(plugins.Find("Missing"));
            Assert.Equal("Sample", plugins.Find("Sample").ToString());
        }

        [Fact]
        public void ClosePluginsDisposesEachPluginAndEmptiesTheList()
        {
            TestHost host = new TestHost();
            host.PluginServices.FindPlugins();
            int disposed = SamplePlugin.DisposeCount;

            host.PluginServices.ClosePlugins();

            // Only one SamplePlugin is loaded, so exactly one Dispose call is expected.
            Assert.Equal(disposed + 1, SamplePlugin.DisposeCount);
            Assert.Empty(host.PluginServices.AvailablePlugins);
        }
    }
}
