using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            // Checked bubbles from any item up through its parents to this page, so this one
            // handler serves every family and member item.
            this.AddHandler(RadTreeViewItem.CheckedEvent, new EventHandler<Telerik.Windows.RadRoutedEventArgs>(this.treeViewItem_Checked), false);
        }

        /// <summary>
        /// Member items have no children, so load on demand is switched off for them.
        /// </summary>
        private void treeView1_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            RadTreeViewItem container = e.PreparedItem;
            if (container.Item is Member)
            {
                container.IsLoadOnDemandEnabled = false;
            }
        }

        /// <summary>
        /// When a Family item is checked it triggers a call for LoadChildren
        /// </summary>
        private void treeViewItem_Checked(object sender, RadRoutedEventArgs e)
        {
            // OriginalSource is the checked or expanded item; sender differs, being the tree view
            // when called from LoadOnDemand.
            var treeViewItem = e.OriginalSource as RadTreeViewItem;

            if (treeViewItem.DataContext is Family)
            {
                Family family = treeViewItem.DataContext as Family;
                // Loading only while the list is empty means checking again, or expanding after a
                // check, loads the members once.
                if (family.Members.Count == 0)
                {
                    family.LoadChildren();
                }
            }
        }

        /// <summary>
        /// Lists the names of all checked families and members.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var families = treeView1.ItemsSource as IList;
            string myResult = "";
            // Tree order, each name followed by ", ": a checked Simpsons with Homer and Bart
            // checked gives "Simpsons, Homer, Bart, ".
            foreach (Family family in families)
            {
                if (family.IsChecked)
                {
                    myResult += String.Format("{0}, ", family.Name);
                }
                foreach (Member member in family.Members)
                {
                    if (member.IsChecked)
                    {
                        myResult += String.Format("{0}, ", member.Name);
                    }
                }
            }
            checkedItemsResult.Text = myResult;
        }

        private void treeView1_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            // Loads a family's members as checking it does; the item then asks no more.
            this.treeViewItem_Checked(sender, e);
            (e.OriginalSource as RadTreeViewItem).IsLoadOnDemandEnabled = false;
        }
    }
}
