/*
 * The constructor starts a background STA thread that builds a form with a text box, tree view,
 * list view, progress bar and tool strip label, then runs its message loop. It waits up to 30
 * seconds for Shown, so the controls exist and have handles before any test touches them. Each
 * test calls the ThreadSafe helpers from the test thread and checks that the values arrived and
 * that the handlers ran on the UI thread. Dispose closes the form on its own thread and joins the
 * thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using PluginInterface;
using Xunit;

namespace Plugin.Tests
{
    /// <summary>
    /// The form runs its message loop on a thread of its own; the test thread plays the worker.
    /// </summary>
    public class ThreadSafeTests : IDisposable
    {
        private readonly Thread _uiThread;
        private Form _form;
        private TextBox _text;
        private System.Windows.Forms.TreeView _tree;
        private System.Windows.Forms.ListView _list;
        private System.Windows.Forms.ProgressBar _progress;
        private ToolStripLabel _label;
        /// <summary>
        /// Holds the managed thread id on which TextChanged last ran, so a test can compare it with
        /// the UI thread's id.
        /// </summary>
        private int _textChangedOn;

        public ThreadSafeTests()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            _uiThread = new Thread(() =>
            {
                _form = new Form();
                _text = new TextBox();
                _text.TextChanged += (s, e) => _textChangedOn = Thread.CurrentThread.ManagedThreadId;
                _tree = new System.Windows.Forms.TreeView();
                _tree.Nodes.Add("old");
                _list = new System.Windows.Forms.ListView();
                _progress = new System.Windows.Forms.ProgressBar();
                _label = new ToolStripLabel("old");
                ToolStrip strip = new ToolStrip();
                strip.Items.Add(_label);
                _form.Controls.AddRange(new Control[] { _text, _tree, _list, _progress, strip });
                _form.Shown += (s, e) => shown.Set();
                Application.Run(_form);
            });
            // Windows Forms needs a single-threaded apartment for its controls and message loop.
            _uiThread.SetApartmentState(ApartmentState.STA);
            // As a background thread, a loop that never ends cannot keep the test process alive.
            _uiThread.IsBackground = true;
            _uiThread.Start();
            // The fields are written on the UI thread before Shown fires, so reading them after
            // this wait sees them set.
            Assert.True(shown.WaitOne(30000), "The form was not shown");
        }

        public void Dispose()
        {
            // Close has to run on the UI thread. Closing the form ends Application.Run, which lets
            // the thread finish so Join returns.
            _form.Invoke(new Action(_form.Close));
            _uiThread.Join();
        }

        [Fact]
        public void WorkerThreadChangesAreMadeOnTheUIThread()
        {
            ThreadSafe.SetText(_text, "new");
            ThreadSafe.SetText(_tree.Nodes[0], "node");
            ThreadSafe.ListView.addItem(_list, new System.Windows.Forms.ListViewItem("item"));
            ThreadSafe.ProgressBar.Value(_progress, 40);
            ThreadSafe.ToolStripItem.SetText(_label, "label");

            // The asserts follow the calls with no waiting, so the test expects these helpers to
            // complete their changes before they return.
            Assert.Equal(_uiThread.ManagedThreadId, _textChangedOn);
            Assert.Equal("new", _text.Text);
            Assert.Equal("node", _tree.Nodes[0].Text);
            Assert.Equal("item", _list.Items[0].Text);
            Assert.Equal(40, _progress.Value);
            Assert.Equal("label", _label.Text);
        }

        [Fact]
        public void BeginInvokeRunsOnTheUIThreadAndSkipsDisposedControls()
        {
            ManualResetEvent ran = new ManualResetEvent(false);
            int ranOn = 0;
            // This label never got a handle and is already disposed. The test expects BeginInvoke
            // to skip it without throwing.
            Label gone = new Label();
            gone.Dispose();
            bool ranForDisposed = false;

            ThreadSafe.BeginInvoke(_form, () => { ranOn = Thread.CurrentThread.ManagedThreadId; ran.Set(); });
            ThreadSafe.BeginInvoke(gone, () => ranForDisposed = true);

            // BeginInvoke does not wait for the delegate, so the test waits up to five seconds for
            // it to run.
            Assert.True(ran.WaitOne(5000));
            Assert.Equal(_uiThread.ManagedThreadId, ranOn);
            Assert.False(ranForDisposed);
        }
    }
}
