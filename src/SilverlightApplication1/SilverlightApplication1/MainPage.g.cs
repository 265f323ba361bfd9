// Stands in for what the Silverlight build generates from MainPage.xaml's x:Class into obj/ (MainPage.g.cs).
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        internal Grid LayoutRoot;
        internal RadTreeView treeView1;
        internal TextBlock checkedItemsResult;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SilverlightApplication1;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.treeView1 = (RadTreeView)this.FindName("treeView1");
            this.checkedItemsResult = (TextBlock)this.FindName("checkedItemsResult");
        }
    }
}
