/*
 * Default docking UI plugin in which every window operation acts on the plugin's MainInterface
 * content. Show docks that content into whatever DockPanel was last assigned. Icon, Close and Hide
 * read MainInterface on each call, so it has to be non-null whenever they run. Category defaults
 * to None and Caption to a fixed placeholder.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using PluginInterface;
using System.Drawing;
using System.ComponentModel;

namespace PluginInterface
{
    public abstract class UIPluginBase : PluginBase, IUIPlugin
    {
        #region Variabler
        private DockPanel _dockPanel = null;
        #endregion
        #region Properties
        public abstract DockContent MainInterface { get; }
        public DockPanel DockPanel
        {
            get
            {
                return _dockPanel;
            }
            set
            {
                _dockPanel = value;
            }
        }
        public virtual UIPluginCategory Category
        {
            get { return UIPluginCategory.None; }
        }
        public virtual Icon Icon
        {
            get { return MainInterface.Icon; }
        }

        public virtual string Caption
        {
            get { return "StandardRubrik"; }
        }
        #endregion
        #region Metoder
        public virtual void Show(DockState dockState)
        {
            MainInterface.Show(_dockPanel, dockState);
        }
        public virtual void Close()
        {
            MainInterface.Close();
        }
        public virtual void Hide()
        {
            MainInterface.Hide();
        }
        public virtual IDockContent GetInstanceFromPersistentString(string persistentString)
        {
            // Compares the persisted string with the full type name of MainInterface, so a saved
            // layout entry for this content resolves to the existing instance; any other string
            // yields null.
            if (MainInterface != null && persistentString.Equals(MainInterface.GetType().FullName))
            {
                return MainInterface;
            }
            return null;
        }
        /// <summary>
        /// The handle from GetHicon is never released.
        /// </summary>
        public Icon IconFromImage(Image img)
        {
            using (Bitmap b = new Bitmap(img))
            {
                return Icon.FromHandle(b.GetHicon());
            }
        }
        public Image ImageFromIcon(Icon ico)
        {
            return ico.ToBitmap();
        }
        #endregion
    }
}
