// Does the Silverlight plug-in's part: creates App, raises Startup, prints what the started page holds, raises Exit.
using System;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SilverlightApplication1.Example
{
    public static class Program
    {
        public static void Main()
        {
            // Program.cs:
            App app = new App();
            app.Start();
            MainPage page = (MainPage)app.RootVisual;
            // Reading Containers makes the top items' containers, raising ItemPrepared for each.
            foreach (RadTreeViewItem item in ((RadTreeView)page.FindName("treeView1")).Containers)
            {
                Console.WriteLine(((Family)item.Item).Name);
            }

            // The button is the second child of the first panel in the page's grid.
            StackPanel panel = (StackPanel)((Grid)page.Content).Children[0];
            Console.WriteLine(((Button)panel.Children[1]).Content);
            app.Stop();
        }
    }
}
