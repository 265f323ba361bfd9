// Stands in for what the Silverlight build generates from App.xaml's x:Class into obj/ (App.g.cs).
using System;
using System.Windows;

namespace SilverlightApplication1
{
    public partial class App : Application
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SilverlightApplication1;component/App.xaml", UriKind.Relative));
        }
    }
}
