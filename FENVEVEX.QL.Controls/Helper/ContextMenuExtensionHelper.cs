/*
 * Hands a caller an empty context menu for a WPF element, creating and attaching one on first use
 * so that later calls reuse the same menu.
 */
using System.Windows;
using System.Windows.Controls;

namespace FENVEVEX.QL.Controls.Helper
{
    public static class ContextMenuExtensionHelper
    {
        public static ContextMenu CreateContextMenu(this FrameworkElement element)
        {
            ContextMenu contextMenu = null;
            if (element.ContextMenu == null)
            {
                contextMenu = new ContextMenu();
                // The menu is also emptied on close, so items built for one opening never show up
                // on the next.
                contextMenu.Closed += (s, e) =>
                 {
                     (s as ContextMenu).Items.Clear();
                 };
                element.ContextMenu = contextMenu;
            }
            contextMenu = element.ContextMenu;
            contextMenu.Items.Clear();
            return contextMenu;
        }
    }
}
