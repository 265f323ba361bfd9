// A small working replacement for Telerik's RadTreeView and what it uses, written from this project's callers:
// containers with their container bindings, load on demand, the routed Checked event, tri-state. No drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Data;

namespace Telerik.Windows
{
    public class RoutedEvent
    {
    }

    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RoutedEvent RoutedEvent { get; set; }
    }

    public static class RadRoutedEventHelper
    {
        private static readonly ConditionalWeakTable<UIElement, List<(RoutedEvent Event, Delegate Handler)>> Handlers = new();

        /// <summary>
        /// handledEventsToo is ignored and the args carry no Handled flag, so every matching
        /// handler on the route runs. Telerik's routed events skip handled events unless
        /// handledEventsToo is true.
        /// </summary>
        public static void AddHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            Handlers.GetOrCreateValue(element).Add((routedEvent, handler));
        }

        // Bubbles the event from its source up through the parents.
        public static void RaiseEvent(this FrameworkElement source, RadRoutedEventArgs args)
        {
            for (FrameworkElement element = source; element != null; element = element.Parent)
            {
                foreach (var added in Handlers.GetOrCreateValue(element).Where(h => h.Event == args.RoutedEvent))
                {
                    ((EventHandler<RadRoutedEventArgs>)added.Handler)(element, args);
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class ContainerBinding
    {
        private static readonly ConditionalWeakTable<DataTemplate, ContainerBindingCollection> Attached = new();

        public string PropertyName { get; set; }

        public Binding Binding { get; set; }

        public static ContainerBindingCollection GetContainerBindings(DataTemplate template)
        {
            return Attached.GetOrCreateValue(template);
        }

        public static void SetContainerBindings(DataTemplate template, ContainerBindingCollection value)
        {
            Attached.AddOrUpdate(template, value);
        }
    }

    public class ContainerBindingCollection : List<ContainerBinding>
    {
    }

    public class HierarchicalDataTemplate : DataTemplate
    {
        public Binding ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }
    }

    public class RadTreeViewItemPreparedEventArgs : EventArgs
    {
        public RadTreeViewItem PreparedItem { get; set; }
    }

    public class RadTreeView : FrameworkElement
    {
        private readonly List<RadTreeViewItem> containers = new();

        public IEnumerable ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public bool IsOptionElementsEnabled { get; set; }

        public bool IsTriStateMode { get; set; }

        public bool IsLoadOnDemandEnabled { get; set; }

        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared;

        public event EventHandler<RadRoutedEventArgs> LoadOnDemand;

        // The top items' containers, made when first asked for, as the real control makes them when shown.
        public List<RadTreeViewItem> Containers
        {
            get
            {
                return this.Prepare(this.containers, this.ItemsSource, this.ItemTemplate, this);
            }
        }

        // Makes a container for each item of the source that has none yet.
        internal List<RadTreeViewItem> Prepare(List<RadTreeViewItem> containers, IEnumerable source, DataTemplate template, FrameworkElement parent)
        {
            foreach (object item in source.Cast<object>().Skip(containers.Count))
            {
                var container = new RadTreeViewItem(this, parent, item, template);
                containers.Add(container);
                this.ItemPrepared?.Invoke(this, new RadTreeViewItemPreparedEventArgs { PreparedItem = container });
            }

            return containers;
        }

        internal void OnLoadOnDemand(RadTreeViewItem item)
        {
            this.LoadOnDemand?.Invoke(this, new RadRoutedEventArgs { OriginalSource = item });
        }
    }

    public class RadTreeViewItem : FrameworkElement
    {
        public static readonly RoutedEvent CheckedEvent = new();

        private readonly RadTreeView treeView;
        private readonly DataTemplate template;
        private readonly List<RadTreeViewItem> containers = new();
        private ToggleState checkState;
        private bool isExpanded;

        internal RadTreeViewItem(RadTreeView treeView, FrameworkElement parent, object item, DataTemplate template)
        {
            this.treeView = treeView;
            this.template = template;
            this.Parent = parent;
            this.Item = item;
            this.DataContext = item;
            this.IsLoadOnDemandEnabled = treeView.IsLoadOnDemandEnabled;
            // Container bindings are read once, when the container is made. A later change to the
            // item's property doesn't reach the container, unlike a Telerik container binding,
            // which follows the bound property's change notifications.
            foreach (ContainerBinding binding in ContainerBinding.GetContainerBindings(template))
            {
                PropertyInfo property = typeof(RadTreeViewItem).GetProperty(binding.PropertyName);
                object value = item.GetType().GetProperty(binding.Binding.Path).GetValue(item);
                IValueConverter converter = binding.Binding.Converter;
                property.SetValue(this, converter == null ? value : converter.Convert(value, property.PropertyType, null, CultureInfo.CurrentCulture));
            }
        }

        public object Item { get; }

        public bool IsLoadOnDemandEnabled { get; set; }

        public ToggleState CheckState
        {
            get
            {
                return this.checkState;
            }

            set
            {
                if (this.checkState != value)
                {
                    this.checkState = value;
                    this.WriteBack(value);
                    if (value == ToggleState.On)
                    {
                        this.RaiseEvent(new RadRoutedEventArgs { RoutedEvent = CheckedEvent, OriginalSource = this });
                    }

                    // Tri-state here only passes the state down to child containers that already
                    // exist and never updates the parent. In Telerik's tri-state mode, a parent
                    // becomes Indeterminate when its children differ.
                    if (this.treeView.IsTriStateMode)
                    {
                        this.Containers.ForEach(child => child.CheckState = value);
                    }
                }
            }
        }

        public bool IsSelected { get; set; }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                this.isExpanded = value;
                if (value && this.IsLoadOnDemandEnabled)
                {
                    this.treeView.OnLoadOnDemand(this);
                }
            }
        }

        // The shown children's containers: those of an expanded item, from its template's ItemsSource.
        public List<RadTreeViewItem> Containers
        {
            get
            {
                if (this.isExpanded && this.template is HierarchicalDataTemplate hierarchical)
                {
                    var children = (IEnumerable)this.Item.GetType().GetProperty(hierarchical.ItemsSource.Path).GetValue(this.Item);
                    this.treeView.Prepare(this.containers, children, hierarchical.ItemTemplate, this);
                }

                return this.containers;
            }
        }

        // Writes a new check state back to the item through its two-way container binding.
        private void WriteBack(ToggleState value)
        {
            foreach (ContainerBinding binding in ContainerBinding.GetContainerBindings(this.template))
            {
                if (binding.PropertyName == "CheckState" && binding.Binding.Mode == BindingMode.TwoWay)
                {
                    PropertyInfo property = this.Item.GetType().GetProperty(binding.Binding.Path);
                    IValueConverter converter = binding.Binding.Converter;
                    property.SetValue(this.Item, converter == null ? value : converter.ConvertBack(value, property.PropertyType, null, CultureInfo.CurrentCulture));
                }
            }
        }
    }
}
