/*
 * Finds the TreeViewItem container for a data item anywhere in a WPF TreeView, not only at the top
 * level. The public extension first asks the tree's own generator. Failing that, the private
 * overload walks depth-first: for each child whose container exists, it checks that container's
 * generator, then recurses into it. Only generated containers are searched, so an item under a
 * branch whose containers were never created yields null.
 */
using System.Windows.Controls;

namespace FENVEVEX.QL.Controls.Helper
{
    public static class TreeViewExtensionHelper
    {
        public static TreeViewItem ContainerFromItem(this TreeView treeView, object item)
        {
            TreeViewItem container = (TreeViewItem)treeView.ItemContainerGenerator.ContainerFromItem(item);
            if (container != null)
                return container;
            return ContainerFromItem(treeView.ItemContainerGenerator, treeView.Items, item);
        }

        private static TreeViewItem ContainerFromItem(ItemContainerGenerator parentItemContainerGenerator, ItemCollection itemCollection, object item)
        {
            foreach (object curChildItem in itemCollection)
            {
                TreeViewItem parentContainer = (TreeViewItem)parentItemContainerGenerator.ContainerFromItem(curChildItem);

                // A child with no container is skipped together with its whole subtree.
                if (parentContainer != null)
                {
                    TreeViewItem curContainer = (TreeViewItem)parentContainer.ItemContainerGenerator.ContainerFromItem(item);
                    if (curContainer != null)
                    {
                        return curContainer;
                    }
                    curContainer = ContainerFromItem(parentContainer.ItemContainerGenerator, parentContainer.Items, item);
                    if (curContainer != null)
                    {
                        return curContainer;
                    }
                }
            }
            return null;
        }
    }
}
