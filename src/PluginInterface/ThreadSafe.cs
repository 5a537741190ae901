/*
 * Marshals single property writes and method calls on Windows Forms controls onto the thread that
 * owns each control's handle. Each helper checks InvokeRequired. From another thread it wraps
 * itself in a delegate of matching signature and calls Invoke, which blocks the caller until the
 * UI thread runs the same method again. On that second pass InvokeRequired is false, so the else
 * branch applies the change directly. BeginInvoke is the one asynchronous path and the only one
 * that checks for disposal. Nested classes group helpers per control type; columns, tree nodes,
 * list items and tool strip items are not controls, so their owning control is used to marshal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


#region Header
/*
Namespace: PluginInterface

Class: ThreadSafe
    
    Thread safe Calls für alle möglichen Kontrollfelder.
 
 Use: 
 Um nützliche Funktionen in einer WINDOWS-Anwendung aufzurufen, sollte von dieser Klasse
 geerbt werden. Dies sind nur statische Funktionen, man kann also auch ohne zu erben
 die einzelnen Funktionen ansprechen.
 
*/
#endregion


namespace PluginInterface
{
    public class ThreadSafe
    {
        #region Delegates

        /// <summary>
        /// Each delegate mirrors the parameter list of the helper it wraps, so Invoke can pass the
        /// param array straight through. Several helpers reuse a delegate of another name, because
        /// only the signature has to match.
        /// </summary>
        public delegate void SetTextDelegate(Control ctrl, string text);
        public delegate void SetRtfDelegate(RichTextBox ctrl, System.IO.Stream data);
        public delegate void SetNodeTextDelegate(TreeNode node, string text);
        public delegate void SetColorDelegate(Control ctrl, Color color);
        public delegate void SetVisibleDelegate(Control ctrl, bool visible);
        public delegate void BringToFrontDelegate(Control ctrl);
        public delegate void SendToBackDelegate(Control ctrl);
        public delegate void ToggleEnabledDelegate(Control ctrl, bool enabled);
        public delegate void ToggleVisibleDelegateCol(DataGridViewColumn ctrl, bool visible);
        public delegate void SetHeaderTextDelegate(DataGridViewColumn ctrl, string text);
        public delegate void SetAutoSizeModeDelegate(DataGridViewColumn ctrl, DataGridViewAutoSizeColumnMode autoSizeMode);
        public delegate void DataSourceDelegate(DataGridView ctrl, object value);
        public delegate void DataGridAutoSizeModeDelegate(DataGridView ctrl, DataGridViewAutoSizeColumnsMode mode);
        public delegate void RefreshDelegate(Control ctrl);
        public delegate void ShowDialogDelegate(Form owner, Form dialog);
        public delegate void AddControlDelegate(Panel panel, Control ctrl);
        public delegate void SelectObjectDelegate(PropertyGrid grid, object o);
        public delegate void RemoveControlDelegate(Control container, Control ctrl);
        public delegate void ControlDelegate(Control ctrl);
        public delegate void DataGridBoolDelegate(DataGridView ctrl, bool value);
        #endregion

        /// <summary>
        /// Runs the action on the UI thread without waiting: from another thread it is posted with
        /// BeginInvoke, and on the UI thread it is called inline. If the control is already
        /// disposed, the action is dropped without notice. When posted, the caller returns before
        /// the action runs, so state the action captures may change in between.
        /// </summary>
        public static void BeginInvoke(Control uiControl, System.Action action) {
            if (!uiControl.IsDisposed)
                if (uiControl.InvokeRequired)
                    uiControl.BeginInvoke(action);
                else
                    action();
        }

        /// <summary>
        /// Invoke blocks until the UI thread has rerun SetText with the same arguments. The param
        /// array must list its values in SetTextDelegate's parameter order, control then text, or
        /// the call fails.
        /// </summary>
        public static void SetText (Control ctrl, string text) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, text};
                    ctrl.Invoke(new SetTextDelegate(SetText), param);                
            } else ctrl.Text = text;
        }
        /// <summary>
        /// The stream is read on the UI thread while the caller waits in Invoke, so the caller must
        /// keep it open and positioned at the RTF data until this returns.
        /// </summary>
        public static void SetRtf (RichTextBox ctrl, System.IO.Stream data) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, data};
                    ctrl.Invoke(new SetRtfDelegate(SetRtf), param);                
            } else ctrl.LoadFile(data, RichTextBoxStreamType.RichText);
        }
        /// <summary>
        /// A node has no thread affinity of its own, so its TreeView is asked. The node must
        /// already be attached to a tree view, because node.TreeView is dereferenced without a
        /// check.
        /// </summary>
        public static void SetText(TreeNode node, string text) {
            if (node.TreeView.InvokeRequired) {
                Object[] param = new Object[] { node, text };
                node.TreeView.Invoke(new SetNodeTextDelegate(SetText), param);
            } else node.Text = text;
        }
        /// <summary>
        /// Color is a struct, so it is boxed into the param array and unboxed when the delegate is
        /// invoked on the UI thread.
        /// </summary>
        public static void SetBackColor(Control ctrl, Color color) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, color};
                    ctrl.Invoke(new SetColorDelegate(SetBackColor), param);                
            } else ctrl.BackColor = color;
        }
        public static void SetForeColor(Control ctrl, Color color) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, color};
                    ctrl.Invoke(new SetColorDelegate(SetForeColor), param);                
            } else ctrl.ForeColor = color;
        }

        public static void SetVisible(Control ctrl, bool visible) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl, visible };
                ctrl.Invoke(new SetVisibleDelegate(SetVisible), param);
            } else ctrl.Visible = visible;
        }

        public static void BringToFront(Control ctrl) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl };
                ctrl.Invoke(new BringToFrontDelegate(BringToFront), param);
            } else ctrl.BringToFront();
        }

        public static void SendToBack(Control ctrl) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl };
                ctrl.Invoke(new SendToBackDelegate(SendToBack), param);
            } else ctrl.SendToBack();
        }

        public static void ToggleEnabled(Control ctrl, bool enabled) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl, enabled };
                ctrl.Invoke(new ToggleEnabledDelegate(ToggleEnabled), param);
            } else ctrl.Enabled = enabled;
        }

        /// <summary>
        /// Reuses SetVisibleDelegate, whose signature matches, so its effect is the same as
        /// SetVisible.
        /// </summary>
        public static void ToggleVisible(Control ctrl, bool visible) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl, visible };
                ctrl.Invoke(new SetVisibleDelegate(ToggleVisible), param);
            } else ctrl.Visible = visible;
        }

        /// <summary>
        /// A DataGridViewColumn is not a control, so its owning DataGridView decides the thread and
        /// receives the Invoke. The column must already belong to a grid, or DataGridView is null.
        /// </summary>
        public static void ToggleDataGridViewColumnVisible(DataGridViewColumn ctrl, bool visible) {
            if (ctrl.DataGridView.InvokeRequired) {
                Object[] param = new Object[] { ctrl, visible };
                ctrl.DataGridView.Invoke(new ToggleVisibleDelegateCol(ToggleDataGridViewColumnVisible), param);
            } else ctrl.Visible = visible;
        }

        /// <summary>
        /// Same column-to-grid marshalling as above: the header text is written on the grid's
        /// thread.
        /// </summary>
        public static void SetHeaderText(DataGridViewColumn ctrl, string text) {
            if (ctrl.DataGridView.InvokeRequired) {
                Object[] param = new Object[] { ctrl, text };
                ctrl.DataGridView.Invoke(new SetHeaderTextDelegate(SetHeaderText), param);
            } else ctrl.HeaderText = text;
        }

        /// <summary>
        /// Sets the sizing mode stored on one column, unlike AutoResizeColumns below, which resizes
        /// all columns once.
        /// </summary>
        public static void SetAutoSizeMode(DataGridViewColumn ctrl, DataGridViewAutoSizeColumnMode autoSizeMode) {
            if (ctrl.DataGridView.InvokeRequired) {
                Object[] param = new Object[] { ctrl, autoSizeMode };
                ctrl.DataGridView.Invoke(new SetAutoSizeModeDelegate(SetAutoSizeMode), param);
            } else ctrl.AutoSizeMode = autoSizeMode;
        }

        /// <summary>
        /// Binding happens on the UI thread, and the caller keeps blocking in Invoke until the
        /// assignment to DataSource has returned.
        /// </summary>
        public static void SetDataSource(DataGridView ctrl, object value) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl, value };
                ctrl.Invoke(new DataSourceDelegate(SetDataSource), param);
            } else ctrl.DataSource = value;
        }

        /// <summary>
        /// Refresh repaints synchronously on the UI thread, so the caller resumes only after the
        /// control has redrawn.
        /// </summary>
        public static void Refresh(Control ctrl) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl };
                ctrl.Invoke(new RefreshDelegate(Refresh), param);
            } else ctrl.Refresh();
        }
        
        /// <summary>
        /// dialog.ShowDialog(owner) runs its modal loop on the owner's thread. A worker that calls
        /// this stays blocked inside Invoke until the dialog closes. The dialog result is
        /// discarded.
        /// </summary>
        public static void ShowDialog(Form owner, Form dialog) {
            if (owner.InvokeRequired) {
                Object[] param = new Object[] { owner, dialog };
                owner.Invoke(new ShowDialogDelegate(ShowDialog), param);
            } else dialog.ShowDialog(owner);
        }
        
        /// <summary>
        /// The panel is the marshalling target; the child is added to its Controls collection on
        /// the panel's thread.
        /// </summary>
        public static void AddControl(Panel panel, Control ctrl) {
            if (panel.InvokeRequired) {
                Object[] param = new Object[] { panel, ctrl };
                panel.Invoke(new AddControlDelegate(AddControl), param);
            } else panel.Controls.Add(ctrl);

        }
        
        public static void SelectObject(PropertyGrid grid, object o) {
            if (grid.InvokeRequired) {
                Object[] param = new Object[] { grid, o };
                grid.Invoke(new SelectObjectDelegate(SelectObject), param);
            } else grid.SelectedObject = o;
        }
        
        /// <summary>
        /// Only detaches the child from the container; it does not dispose it, so pair this with
        /// Dispose to free the control.
        /// </summary>
        public static void Remove(Control container, Control ctrl){
            if (container.InvokeRequired) {
                Object[] param = new Object[] { container, ctrl };
                container.Invoke(new RemoveControlDelegate(Remove), param);
            } else container.Controls.Remove(ctrl);
        }                
        
        /// <summary>
        /// Disposal runs on the UI thread. Afterwards the control should not be passed to the other
        /// helpers, which call InvokeRequired and Invoke on it.
        /// </summary>
        public static void Dispose(Control ctrl){
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl};
                ctrl.Invoke(new ControlDelegate(Dispose), param);
            } else ctrl.Dispose();
        }
        /// <summary>
        /// This helper and the next two share DataGridBoolDelegate, because each takes a grid and
        /// one bool.
        /// </summary>
        public static void SetReadOnly(DataGridView ctrl, bool value){
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, value };
                ctrl.Invoke(new DataGridBoolDelegate(SetReadOnly), param);
            } else ctrl.ReadOnly = value;
        }
        public static void AllowUsersToAddRows(DataGridView ctrl, bool value){
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, value };
                ctrl.Invoke(new DataGridBoolDelegate(AllowUsersToAddRows), param);
            } else ctrl.AllowUserToAddRows = value;
        }
        public static void RowHeadersVisible(DataGridView ctrl, bool value){
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] {ctrl, value };
                ctrl.Invoke(new DataGridBoolDelegate(RowHeadersVisible), param);
            } else ctrl.RowHeadersVisible = value;
        }
        /// <summary>
        /// Borrows BringToFrontDelegate for its single-Control signature. Each SuspendLayout needs
        /// a matching ResumeLayout, or pending layout never runs.
        /// </summary>
        public static void SuspendLayout(Control ctrl){
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl };
                ctrl.Invoke(new BringToFrontDelegate(SuspendLayout), param);
            } else ctrl.SuspendLayout();
        }
        /// <summary>
        /// ResumeLayout without an argument also carries out any layout that was deferred while
        /// suspended.
        /// </summary>
        public static void ResumeLayout(Control ctrl){
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl };
                ctrl.Invoke(new BringToFrontDelegate(ResumeLayout), param);
            } else ctrl.ResumeLayout();
        }
        /// <summary>
        /// Sizes every column once by the given mode; it does not keep the mode on the grid.
        /// </summary>
        public static void AutoResizeColumns(DataGridView ctrl, DataGridViewAutoSizeColumnsMode mode) {
            if (ctrl.InvokeRequired) {
                Object[] param = new Object[] { ctrl, mode };
                ctrl.Invoke(new DataGridAutoSizeModeDelegate(AutoResizeColumns), param);
            } else ctrl.AutoResizeColumns(mode);
        }

        /// <summary>
        /// The nested classes share names with Windows Forms types, so inside them the framework
        /// types are written fully qualified to avoid resolving to these wrappers.
        /// </summary>
        public class CheckBox {
            #region Delegates
            public delegate void CheckDelegate(System.Windows.Forms.CheckBox ctrl, bool value);
            #endregion
            public static void Check(System.Windows.Forms.CheckBox ctrl, bool value) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] {ctrl, value};
                    ctrl.Invoke(new CheckDelegate(Check), param);
                } else ctrl.Checked = value;
            }
        }

        public class RadioButton {
            #region Delegates
            public delegate void CheckDelegate(System.Windows.Forms.RadioButton ctrl, bool value);
            #endregion
            public static void Check(System.Windows.Forms.RadioButton ctrl, bool value) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] {ctrl, value};
                    ctrl.Invoke(new CheckDelegate(Check), param);
                } else ctrl.Checked = value;
            }
        }

        public class ComboBox {
            #region Delegates
            public delegate void SetSelectedItemDelegate(System.Windows.Forms.ComboBox ctrl, object value);
            public delegate void ComboBoxDelegate(System.Windows.Forms.ComboBox ctrl);
            public delegate void addItemDelegate(System.Windows.Forms.ComboBox ctrl, object value);
            public delegate void setSelectedIndexDelegate(System.Windows.Forms.ComboBox ctrl, int index);
            #endregion
            public static void SetSelectedItem(System.Windows.Forms.ComboBox ctrl, object value) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] {ctrl, value};
                    ctrl.Invoke(new SetSelectedItemDelegate(SetSelectedItem), param);
                } else ctrl.SelectedItem = value;
            }
            /// <summary>
            /// Only the upper bound is checked. With 3 items, index 3 or 5 becomes -1 and clears
            /// the selection, and index 2 selects the third item. An index of -1 passes through and
            /// also clears the selection.
            /// </summary>
            public static void setSelectedIndex(System.Windows.Forms.ComboBox ctrl, int index) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, index };
                    ctrl.Invoke(new setSelectedIndexDelegate(setSelectedIndex), param);
                } else ctrl.SelectedIndex = (ctrl.Items.Count <= index) ? -1 : index;
            }
            /// <summary>
            /// Appends to the end of the item list; nothing here stops the same value from being
            /// added twice.
            /// </summary>
            public static void addItem(System.Windows.Forms.ComboBox ctrl, object value) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] {ctrl, value};
                    ctrl.Invoke(new addItemDelegate(addItem), param);
                } else ctrl.Items.Add(value);
            }
            public static void Clear(System.Windows.Forms.ComboBox ctrl) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] {ctrl};
                    ctrl.Invoke(new ComboBoxDelegate(Clear), param);
                } else ctrl.Items.Clear();
            }
        }

        public class DateTimePicker {
            public delegate void SetDateDelegate (System.Windows.Forms.DateTimePicker ctrl, DateTime value);
            public static void SetDate (System.Windows.Forms.DateTimePicker ctrl, DateTime value) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] {ctrl, value};
                    ctrl.Invoke(new SetDateDelegate(SetDate), param);
                } else ctrl.Value = value;
            }
        }

        /// <summary>
        /// Helpers for a whole tree and for single nodes. Node helpers marshal through the node's
        /// TreeView.
        /// </summary>
        public class TreeView {
            #region Delegates
            public delegate void TreeViewDelegate(System.Windows.Forms.TreeView ctrl);
            public delegate void TreeViewNodeDelegate(TreeNode value);
            public delegate void TreeViewComboDelegate(System.Windows.Forms.TreeView ctrl, TreeNode value);
            public delegate void TreeViewParentNodeDelegate(TreeNode parent, TreeNode value);
            #endregion

            public static void Clear(System.Windows.Forms.TreeView ctrl) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new TreeViewDelegate(Clear), param);
                } else ctrl.Nodes.Clear();
                
            }
            /// <summary>
            /// Adds the node at root level. To nest it under another node, use AddChild.
            /// </summary>
            public static void AddNode(System.Windows.Forms.TreeView ctrl, TreeNode value) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, value };
                    ctrl.Invoke(new TreeViewComboDelegate(AddNode), param);
                }
                else ctrl.Nodes.Add(value);
            }

            /// <summary>
            /// Marshals through the parent's TreeView, so the parent must already be in a tree; the
            /// new node goes under that parent.
            /// </summary>
            public static void AddChild(TreeNode parent, TreeNode value) {
                if (parent.TreeView.InvokeRequired) {
                    Object[] param = new Object[] { parent, value };
                    parent.TreeView.Invoke(new TreeViewParentNodeDelegate(AddChild), param);
                }
                else parent.Nodes.Add(value);
            }

            /// <summary>
            /// Redraw stays off until EndUpdate. Every BeginUpdate therefore needs a matching
            /// EndUpdate, usually around a batch of AddNode or AddChild calls.
            /// </summary>
            public static void BeginUpdate(System.Windows.Forms.TreeView ctrl) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new TreeViewDelegate(BeginUpdate), param);
                }
                else ctrl.BeginUpdate();
            }

            public static void ExpandAll(System.Windows.Forms.TreeView ctrl) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new TreeViewDelegate(ExpandAll), param);
                }
                else ctrl.ExpandAll();
            }

            public static void EndUpdate(System.Windows.Forms.TreeView ctrl) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new TreeViewDelegate(EndUpdate), param);
                }
                else ctrl.EndUpdate();
            }

            /// <summary>
            /// Unlike the other helpers, this one does nothing for a node that is not in a tree
            /// view. It also swallows any exception, including one that Invoke rethrows from the UI
            /// thread, so a failed clear goes unnoticed.
            /// </summary>
            public static void Clear(TreeNode node) {
                try {
                    if (node.TreeView != null) {
                        if (node.TreeView.InvokeRequired) {
                            Object[] param = new Object[] { node };
                            node.TreeView.Invoke(new TreeViewNodeDelegate(Clear), param);
                        } else node.Nodes.Clear();
                    }
                } catch { }
            }

            /// <summary>
            /// Assigning SelectedNode also changes which node the tree shows as current; a null
            /// node clears the selection.
            /// </summary>
            public static void SelectNode(System.Windows.Forms.TreeView treeInformation, TreeNode treeNode) {
                if (treeInformation.InvokeRequired) {
                    Object[] param = new Object[] { treeInformation, treeNode };
                    treeInformation.Invoke(new TreeViewComboDelegate(SelectNode), param);
                }
                else treeInformation.SelectedNode = treeNode;
            }

        }

        /// <summary>
        /// A list item is not a control, so its ListView is used to marshal. The item must already
        /// be in a list view.
        /// </summary>
        public class ListViewItem {
            #region Delegates
            public delegate void  CheckDelegate(System.Windows.Forms.ListViewItem ctrl, bool value);
            #endregion
            public static void Check (System.Windows.Forms.ListViewItem ctrl, bool value) {
                if (ctrl.ListView.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, value };
                    ctrl.ListView.Invoke(new CheckDelegate(Check), param);
                } else ctrl.Checked = value;
            }
        }

        public class ListView {
            #region Delegates
            public delegate void ListViewDelegate(System.Windows.Forms.ListView ctrl);
            public delegate System.Windows.Forms.ListViewItem getListViewElementDelegate(System.Windows.Forms.ListView ctrl, int index);
            public delegate void setImageListDelegate(System.Windows.Forms.ListView ctrl, iml_types iml_type, ImageList iml);
            public delegate void addGroupDelegate(System.Windows.Forms.ListView ctrl, ListViewGroup lvg);
            public delegate void addListViewItem(System.Windows.Forms.ListView ctrl, System.Windows.Forms.ListViewItem lvi);
            public delegate void addListViewCol(System.Windows.Forms.ListView ctrl, string col);
            public delegate void insertListViewItem(System.Windows.Forms.ListView ctrl, int index, System.Windows.Forms.ListViewItem lvi);
            public delegate void removeAtDelegate(System.Windows.Forms.ListView ctrl, int index);
            public delegate void clearDelegate(System.Windows.Forms.ListView ctrl);
            public delegate void autoSizeColumnsDelegate(System.Windows.Forms.ListView ctrl, ColumnHeaderAutoResizeStyle columnHeaderAutoResizeStyle);
            public delegate void setSorterDelegate(System.Windows.Forms.ListView ctrl, System.Collections.IComparer sorter);
            #endregion
            /// <summary>
            /// Suppresses redraw of the list until EndUpdate below. The two calls must be paired
            /// around a batch of adds or removes.
            /// </summary>
            public static void BeginUpdate(System.Windows.Forms.ListView ctrl)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new ListViewDelegate(BeginUpdate), param);
                }
                else ctrl.BeginUpdate();
            }
            public static void EndUpdate(System.Windows.Forms.ListView ctrl)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new ListViewDelegate(EndUpdate), param);
                }
                else ctrl.EndUpdate();
            }

            /// <summary>
            /// The only helper that returns a value: Invoke returns whatever the marshalled call
            /// produced, which is cast back to ListViewItem. The index is not checked, so one
            /// outside 0 to Count-1 throws, from inside Invoke when marshalled.
            /// </summary>
            public static System.Windows.Forms.ListViewItem getListViewElement(System.Windows.Forms.ListView ctrl, int index)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, index };
                    return (System.Windows.Forms.ListViewItem)ctrl.Invoke(new getListViewElementDelegate(getListViewElement), param);
                }
                else return ctrl.Items[index];
            }

            /// <summary>
            /// Chooses which image list property setImageList assigns.
            /// </summary>
            public enum iml_types {
                small = 0,
                large = 1
            }

            /// <summary>
            /// Any value other than small or large, such as 2 cast to iml_types, leaves both image
            /// lists unchanged.
            /// </summary>
            public static void setImageList (System.Windows.Forms.ListView ctrl, iml_types iml_type, ImageList iml) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, iml_type, iml };
                    ctrl.Invoke(new setImageListDelegate(setImageList), param);
                }
                else {
                    if (iml_type == iml_types.small) ctrl.SmallImageList = iml;
                    else if (iml_type == iml_types.large) ctrl.LargeImageList = iml;
                }
            }

            /// <summary>
            /// Adds a group definition; items join it through their own Group property, not through
            /// this call.
            /// </summary>
            public static void addGroup (System.Windows.Forms.ListView ctrl, ListViewGroup lvg) {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, lvg };
                    ctrl.Invoke(new addGroupDelegate(addGroup), param);
                }
                else ctrl.Groups.Add(lvg);
            }

            /// <summary>
            /// Appends to the end of Items; use insertItem to place the item at a position.
            /// </summary>
            public static void addItem (System.Windows.Forms.ListView ctrl, System.Windows.Forms.ListViewItem lvi)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, lvi };
                    ctrl.Invoke(new addListViewItem(addItem), param);
                }
                else ctrl.Items.Add(lvi);
            }
            /// <summary>
            /// Adds a column with the given header text and default width.
            /// </summary>
            public static void addColumn (System.Windows.Forms.ListView ctrl, string col) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, col };
                    ctrl.Invoke(new addListViewCol(addColumn), param);
                }
                else ctrl.Columns.Add (col);
            }
            /// <summary>
            /// Index 0 puts the item first, and an index equal to Count appends it. The index is
            /// not checked here.
            /// </summary>
            public static void insertItem(System.Windows.Forms.ListView ctrl, int index, System.Windows.Forms.ListViewItem lvi)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, index, lvi };
                    ctrl.Invoke(new insertListViewItem(insertItem), param);
                }
                else ctrl.Items.Insert(index, lvi);
            }

            /// <summary>
            /// Reuses addListViewItem for its matching signature. lvi.Index is read on the UI
            /// thread, so the item must already be in this list view before it can be scrolled into
            /// view.
            /// </summary>
            public static void EnsureVisible(System.Windows.Forms.ListView ctrl, System.Windows.Forms.ListViewItem lvi)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, lvi };
                    ctrl.Invoke(new addListViewItem(EnsureVisible), param);
                }
                else ctrl.EnsureVisible(lvi.Index);
            }

            /// <summary>
            /// Removes by position, so an index read earlier can go stale if other helpers have
            /// inserted or removed items in the meantime.
            /// </summary>
            public static void removeAt(System.Windows.Forms.ListView ctrl, int index)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, index };
                    ctrl.Invoke(new removeAtDelegate(removeAt), param);
                }
                else ctrl.Items.RemoveAt(index);
            }

            /// <summary>
            /// Clears only Items; columns and groups stay.
            /// </summary>
            public static void clear(System.Windows.Forms.ListView ctrl)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new clearDelegate(clear), param);
                }
                else ctrl.Items.Clear();
            }

            /// <summary>
            /// Resizes all columns once, either to fit their content or to fit their headers, as
            /// the style says.
            /// </summary>
            public static void autoSizeColumns(System.Windows.Forms.ListView ctrl, ColumnHeaderAutoResizeStyle columnHeaderAutoResizeStyle) {
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, columnHeaderAutoResizeStyle };
                    ctrl.Invoke(new autoSizeColumnsDelegate(autoSizeColumns), param);
                }
                else ctrl.AutoResizeColumns(columnHeaderAutoResizeStyle);
            }

            /// <summary>
            /// Stores the comparer that Sort uses to order items.
            /// </summary>
            public static void setItemSorter (System.Windows.Forms.ListView ctrl, System.Collections.IComparer sorter){
                if (ctrl.InvokeRequired) {
                    Object[] param = new Object[] { ctrl, sorter };
                    ctrl.Invoke(new setSorterDelegate(setItemSorter), param);
                } else ctrl.ListViewItemSorter = sorter;
            }
            /// <summary>
            /// Reuses clearDelegate only for its single-ListView signature.
            /// </summary>
            public static void Sort(System.Windows.Forms.ListView ctrl)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl };
                    ctrl.Invoke(new clearDelegate(Sort), param);
                }
                else ctrl.Sort();
            }
        }

        /// <summary>
        /// ProgressBar rejects a Value outside Minimum to Maximum, so set the bounds first. For
        /// example, with Maximum 100, call Maximum(200) before Value(150).
        /// </summary>
        public class ProgressBar {
            public delegate void ProgressDelegate(System.Windows.Forms.ProgressBar ctrl, int value);

            public static void Value(System.Windows.Forms.ProgressBar ctrl, int value)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, value };
                    ctrl.Invoke(new ProgressDelegate(Value), param);
                }
                else ctrl.Value = value;
            }

            public static void Maximum(System.Windows.Forms.ProgressBar ctrl, int value)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, value };
                    ctrl.Invoke(new ProgressDelegate(Maximum), param);
                }
                else ctrl.Maximum = value;
            }

            /// <summary>
            /// Sets Minimum. Raise it only when the current Value is at least the new minimum.
            /// </summary>
            public static void Minimium(System.Windows.Forms.ProgressBar ctrl, int value)
            {
                if (ctrl.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, value };
                    ctrl.Invoke(new ProgressDelegate(Minimium), param);
                }
                else ctrl.Minimum = value;
            }
        }

        /// <summary>
        /// A ToolStripItem is not a control, so its Owner ToolStrip supplies the thread. The item
        /// must already have an owner, or Owner is null.
        /// </summary>
        public class ToolStripItem {
            public delegate void ToggleToolStripEnabledDelegate(System.Windows.Forms.ToolStripItem ctrl, bool enabled);

            /// <summary>
            /// Gives the lambdas below a concrete delegate type, which Control.Invoke needs before
            /// it can call them with their arguments.
            /// </summary>
            private delegate void WithArguments(System.Windows.Forms.ToolStripLabel label, string text);

            /// <summary>
            /// Reuses ToggleToolStripEnabledDelegate, since only its item-and-bool signature
            /// matters.
            /// </summary>
            public static void ToggleVisible(System.Windows.Forms.ToolStripItem ctrl, bool visible) {
                if (ctrl.Owner.InvokeRequired)
                {
                    Object[] param = new Object[] { ctrl, visible };
                    ctrl.Owner.Invoke(new ToggleToolStripEnabledDelegate(ToggleVisible), param);
                }
                else
                    ctrl.Visible = visible;
            }

            /// <summary>
            /// Instead of writing to the label directly, this walks Owner.Items and sets Text on
            /// the entry that is the same object. A label missing from its owner's Items is
            /// therefore left unchanged.
            /// </summary>
            public static void SetText(System.Windows.Forms.ToolStripLabel toolStripLabel, string text) {

                if (toolStripLabel.Owner.InvokeRequired) {
                    // The lambda compares against its label argument, which is always the same
                    // toolStripLabel passed to Invoke below.
                    WithArguments withArguments = (label, textVal) => {
                        foreach (System.Windows.Forms.ToolStripItem childControl in toolStripLabel.Owner.Items) {
                            if (childControl == label) {
                                childControl.Text = textVal;
                            }
                        }
                    };
                    // Any exception from the marshalled call, including one that Invoke rethrows
                    // from the UI thread, is swallowed, so the text update can fail without
                    // notice.
                    try {
                        toolStripLabel.Owner.Invoke(withArguments, toolStripLabel, text);
                    } catch
                    {
                    }

                    // Returning here keeps the direct loop below from running on the calling
                    // thread after the marshalled update.
                    return;
                }

                foreach (System.Windows.Forms.ToolStripItem childControl in toolStripLabel.Owner.Items) {
                    if (childControl == toolStripLabel) {
                        childControl.Text = text;
                    }
                }
            }

            /// <summary>
            /// Same search-and-set pattern as SetText, applied to ToolTipText. It uses an else
            /// branch instead of an early return, and it also swallows errors from the marshalled
            /// call.
            /// </summary>
            public static void SetToolTipText(System.Windows.Forms.ToolStripLabel toolStripLabel, string text)
            {
                if (toolStripLabel.Owner.InvokeRequired)
                {
                    WithArguments withArguments = (label, textVal) =>
                    {
                        foreach (System.Windows.Forms.ToolStripItem childControl in toolStripLabel.Owner.Items)
                        {
                            if (childControl == label)
                            {
                                childControl.ToolTipText = textVal;
                            }
                        }
                    };
                    try
                    {
                        toolStripLabel.Owner.Invoke(withArguments, toolStripLabel, text);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    foreach (System.Windows.Forms.ToolStripItem childControl in toolStripLabel.Owner.Items)
                    {
                        if (childControl == toolStripLabel)
                        {
                            childControl.ToolTipText = text;
                        }
                    }
                }
            }
        }
    }
}
