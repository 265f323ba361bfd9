// A plain stand-in for the Silverlight runtime, the plug-in that hosts the application: what this project's
// files and XAML use, and the host's part (start, stop, the dispatcher's queue, a click).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new();

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Builds the XAML embedded in the component's assembly onto the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string name = resourceLocator.OriginalString.Split(";component/")[1];
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(name))
            {
                Build(XDocument.Load(stream).Root, component, component);
            }
        }

        // The host's part: the plug-in has loaded the application, and the page is left.
        public void Start()
        {
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        public void Stop()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
        }

        internal bool Report(Exception error)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = error };
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Reads only a subset of XAML: x:Name, recorded in the root's Names; dotted attached
        /// attributes, set through the owner's static Set method; events; plain properties; and
        /// property elements, read as dictionaries keyed by x:Key. Other x: attributes are ignored,
        /// unlike Silverlight's XAML parser.
        /// </summary>
        private static object Build(XElement element, object root, object target = null)
        {
            target ??= Activator.CreateInstance(FindType(element.Name, root));
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string[] name = attribute.Name.LocalName.Split('.');
                if (attribute.Name.Namespace == Xaml)
                {
                    if (name[0] == "Name")
                    {
                        ((FrameworkElement)root).Names[attribute.Value] = target;
                    }
                }
                else if (name.Length == 2)
                {
                    Type owner = FindType(attribute.Name.Namespace + name[0], root);
                    owner.GetMethod("Set" + name[1]).Invoke(null, new[] { target, Value(attribute.Value, root) });
                }
                else if (type.GetEvent(name[0]) is EventInfo handler)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, attribute.Value));
                }
                else
                {
                    PropertyInfo property = type.GetProperty(name[0]);
                    object value = Value(attribute.Value, root);
                    property.SetValue(target, value is string ? Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture) : value);
                }
            }

            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    IDictionary resources = (IDictionary)type.GetProperty(name[1]).GetValue(target);
                    foreach (XElement resource in child.Elements())
                    {
                        resources.Add(resource.Attribute(Xaml + "Key").Value, Build(resource, root));
                    }
                }
                else if (!(target is DataTemplate))
                {
                    object content = Build(child, root);
                    IList list = target as IList ?? (target as Panel)?.Children;
                    if (list != null)
                    {
                        list.Add(content);
                    }
                    else
                    {
                        type.GetProperty("Content").SetValue(target, content);
                    }

                    (content as FrameworkElement)?.Parent = target as FrameworkElement;
                }
            }

            return target;
        }

        private static Type FindType(XName name, object root)
        {
            Assembly assembly = root.GetType().Assembly;
            string xmlNamespace = name.NamespaceName;
            if (xmlNamespace.StartsWith("clr-namespace:"))
            {
                return assembly.GetType(xmlNamespace.Substring(14) + "." + name.LocalName);
            }

            // Other namespaces: by name, in the assemblies that the application references.
            return assembly.GetReferencedAssemblies().SelectMany(a => Assembly.Load(a).GetExportedTypes()).First(t => t.Name == name.LocalName);
        }

        private static object Value(string text, object root)
        {
            // A StaticResource key is looked up only in the root's Resources, not in the enclosing
            // elements or Application.Resources as Silverlight does.
            if (text.StartsWith("{StaticResource "))
            {
                return ((IDictionary)root.GetType().GetProperty("Resources").GetValue(root))[text.Substring(16).TrimEnd('}')];
            }

            if (!text.StartsWith("{Binding "))
            {
                return text;
            }

            // Only the form {Binding Path, Name=Value, ...} is read, with the path first and ", "
            // between parts, unlike Silverlight, which also accepts Path= and a binding with no
            // path.
            string[] parts = text.Substring(9, text.Length - 10).Split(", ");
            var binding = new Binding { Path = parts[0] };
            foreach (string[] setting in parts.Skip(1).Select(p => p.Split('=', 2)))
            {
                PropertyInfo property = typeof(Binding).GetProperty(setting[0]);
                property.SetValue(binding, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, setting[1]) : Value(setting[1], root));
            }

            return binding;
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();

        public Threading.Dispatcher Dispatcher { get; } = new();
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new();

        public object DataContext { get; set; }

        public FrameworkElement Parent { get; protected internal set; }

        public ResourceDictionary Resources { get; } = new();

        public object FindName(string name)
        {
            return this.Names.GetValueOrDefault(name);
        }
    }

    public class DataTemplate
    {
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new();

        public void BeginInvoke(Action work)
        {
            this.queue.Enqueue(work);
        }

        // The host's part: runs the queued work; an error goes to the application's UnhandledException.
        public void Run()
        {
            while (this.queue.Count > 0)
            {
                try
                {
                    this.queue.Dequeue()();
                }
                catch (Exception error) when (Application.Current.Report(error))
                {
                }
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new();

        public string Background { get; set; }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<RoutedEventArgs> Click;

        // The user's part: a click.
        public void OnClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public enum BindingMode
    {
        OneWay,
        OneTime,
        TwoWay
    }

    public class Binding
    {
        public string Path { get; set; }

        public BindingMode Mode { get; set; }

        public IValueConverter Converter { get; set; }
    }
}

namespace System.Windows.Automation
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        // Writes the script to standard error, as a browser's console shows a script error.
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            // Nothing is run, so the result is always null; Silverlight evaluates the script in
            // the page and returns its result.
            return null;
        }
    }
}
