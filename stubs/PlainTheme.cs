// Stand-in for DockPanelSuite's theme packages (the VS themes), which no registry here serves.
// It draws nothing of its own: it takes the factories of the panel's built-in default theme, so
// that windows can dock, hide, float and save their layout.
namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            using (DockPanel panel = new DockPanel())
            {
                DockPanelExtender defaults = panel.Theme.Extender;
                Extender.AutoHideStripFactory = defaults.AutoHideStripFactory;
                Extender.AutoHideWindowFactory = defaults.AutoHideWindowFactory;
                Extender.WindowSplitterControlFactory = defaults.WindowSplitterControlFactory;
                Extender.DockWindowFactory = defaults.DockWindowFactory;
                Extender.DockPaneSplitterControlFactory = defaults.DockPaneSplitterControlFactory;
                Extender.DockPaneCaptionFactory = defaults.DockPaneCaptionFactory;
                Extender.DockPaneStripFactory = defaults.DockPaneStripFactory;
                Extender.DockIndicatorFactory = defaults.DockIndicatorFactory;
                Extender.DockOutlineFactory = defaults.DockOutlineFactory;
                Extender.PaneIndicatorFactory = defaults.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = defaults.PanelIndicatorFactory;
            }
        }
    }
}
