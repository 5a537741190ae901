/*
 * Lets an extension hand the main application its Windows Forms controls.
 */
using System.Windows.Forms;

namespace PluginInterface
{
    public interface IMainExtension
    {
        Control[] Controls
        {
            get;
        }
    }
}
