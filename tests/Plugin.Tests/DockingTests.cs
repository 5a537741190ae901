/*
 * Runs UI plugins against real DockPanels. NewPanel shows a form that hosts a panel with
 * PlainTheme and records the form, so Dispose can dispose every form after each test. The tests
 * check that a plugin's window docks, hides and closes, that a saved layout is restored into a new
 * plugin through GetInstanceFromPersistentString, and that icon and image conversions keep a
 * non-square size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PluginInterface;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Plugin.Tests
{
    public class DockingTests : IDisposable
    {
        private readonly List<Form> _forms = new List<Form>();

        private DockPanel NewPanel()
        {
            Form form = new Form();
            DockPanel panel = new DockPanel();
            panel.Dock = DockStyle.Fill;
            panel.Theme = new PlainTheme();
            form.Controls.Add(panel);
            form.Show();
            _forms.Add(form);
            return panel;
        }

        private static IUIPlugin LoadUIPlugin()
        {
            TestHost host = new TestHost();
            host.PluginServices.FindPlugins();
            // GetInstance returns IPlugin, so the cast throws InvalidCastException if the instance
            // found is not a UI plugin.
            return (IUIPlugin)host.GetInstance(typeof(SampleUIPlugin));
        }

        public void Dispose()
        {
            _forms.ForEach(form => form.Dispose());
        }

        [Fact]
        public void PluginWindowDocksHidesAndCloses()
        {
            IUIPlugin plugin = LoadUIPlugin();
            plugin.DockPanel = NewPanel();

            plugin.Show(DockState.DockLeft);

            Assert.Contains(plugin.MainInterface, plugin.DockPanel.Contents);
            Assert.Equal(DockState.DockLeft, plugin.MainInterface.DockState);

            plugin.Hide();
            Assert.True(plugin.MainInterface.IsHidden);

            // SampleUIPlugin caches its window, so MainInterface keeps returning the same, now
            // disposed, window, and the next asserts can inspect it.
            plugin.Close();
            Assert.True(plugin.MainInterface.IsDisposed);
            Assert.DoesNotContain(plugin.MainInterface, plugin.DockPanel.Contents);
        }

        [Fact]
        public void SavedLayoutPutsThePluginWindowBackInItsState()
        {
            IUIPlugin plugin = LoadUIPlugin();
            plugin.DockPanel = NewPanel();
            plugin.Show(DockState.DockRight);
            MemoryStream saved = new MemoryStream();
            plugin.DockPanel.SaveAsXml(saved, Encoding.UTF8);

            // A fresh plugin with no panel assigned. LoadFromXml asks its callback for the content
            // that matches each saved persistent string and docks it into the new panel.
            IUIPlugin restored = new SampleUIPlugin();
            DockPanel panel = NewPanel();
            panel.LoadFromXml(new MemoryStream(saved.ToArray()), restored.GetInstanceFromPersistentString);

            Assert.Same(panel, restored.MainInterface.DockPanel);
            Assert.Equal(DockState.DockRight, restored.MainInterface.DockState);
            // A persistent string the plugin does not recognise yields null instead of a window.
            Assert.Null(restored.GetInstanceFromPersistentString("Unknown.Window"));
        }

        [Fact]
        public void IconsAreMadeFromImagesAndBackAtTheSameSize()
        {
            UIPluginBase plugin = new SampleUIPlugin();

            // A size of 24×16 is used rather than a square so a swapped width and height would
            // fail the asserts.
            Icon icon = plugin.IconFromImage(new Bitmap(24, 16));

            Assert.Equal(new Size(24, 16), icon.Size);
            Assert.Equal(new Size(24, 16), plugin.ImageFromIcon(icon).Size);
        }
    }
}
