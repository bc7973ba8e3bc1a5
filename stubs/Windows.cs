// Stand-in for the parts of the Silverlight for Windows Phone runtime (System.Windows) that the app uses:
// the application, the XAML loader, the elements it creates, brushes and the UI thread's timer. It draws
// nothing; the device in Device.cs shows the named elements as text.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using PhoneStandIn;

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        /// <summary>
        /// Reads the component's XAML ("/Assembly;component/File.xaml"), creates the elements it
        /// holds, hooks their events to the component's methods and makes each x:Name findable.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            var names = new Dictionary<string, object>();
            Fill(component, ReadXaml(Assembly.Load(parts[0]), parts[1]).Root, component, names);
            if (component is FrameworkElement element)
                element.names = names;
        }

        internal static XDocument ReadXaml(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XDocument.Load(stream);
            }
        }

        private static void Fill(object target, XElement element, object component, Dictionary<string, object> names)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                string value = attribute.Value;
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = value;
                    names[value] = target;
                    continue;
                }
                // Namespaced and attached attributes, and {StaticResource ...}, are not modelled.
                if (attribute.Name.Namespace != XNamespace.None || value.StartsWith("{"))
                    continue;
                // Only events, Brush properties and properties that take a string are set; an
                // attribute of any other type, such as a number for a size, is dropped without
                // error, where the phone's XAML parser converts it.
                EventInfo handler = type.GetEvent(attribute.Name.LocalName);
                PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, value));
                else if (property?.PropertyType == typeof(Brush))
                    property.SetValue(target, new SolidColorBrush { Color = (Color)typeof(Colors).GetProperty(value).GetValue(null) });
                else if (property != null && property.PropertyType.IsAssignableFrom(typeof(string)))
                    property.SetValue(target, value);
            }
            foreach (XElement child in element.Elements())
            {
                string[] dotted = child.Name.LocalName.Split('.');
                if (dotted.Length == 2)
                {
                    // A property element: only collections such as ApplicationLifetimeObjects are filled.
                    if (type.GetProperty(dotted[1])?.GetValue(target) is IList list)
                        foreach (XElement item in child.Elements())
                            list.Add(Create(item, component, names));
                }
                else if (target is Panel panel)
                    panel.Children.Add((UIElement)Create(child, component, names));
                else if (target is ContentControl control)
                    control.Content = Create(child, component, names);
            }
        }

        private static object Create(XElement element, object component, Dictionary<string, object> names)
        {
            string clr = element.Name.NamespaceName;
            clr = clr.StartsWith("clr-namespace:") ? clr.Substring(14).Split(';')[0] : "System.Windows.Controls";
            // Types are looked up only in this stub's own assembly, and the assembly part of a
            // clr-namespace is cut off, so an element naming a type from the app's assembly throws
            // here; the phone loads the named assembly.
            Type type = typeof(Application).Assembly.GetType(clr + "." + element.Name.LocalName, true);
            object created = Activator.CreateInstance(type);
            Fill(created, element, component, names);
            return created;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> names;

        public string Name { get; set; }

        public object FindName(string name)
        {
            // Names are stored only on the component that LoadComponent filled, so FindName on any
            // other element gives null here; on the phone it searches the element's namescope.
            return names != null && names.TryGetValue(name, out object found) ? found : null;
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }

        public event EventHandler<RoutedEventArgs> GotFocus;

        internal void OnGotFocus()
        {
            GotFocus?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBox : Control
    {
        public string Text { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }
}

namespace System.Windows.Media
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public Color Color { get; set; }
    }

    public record struct Color(byte A, byte R, byte G, byte B);

    public static class Colors
    {
        /// <summary>
        /// Silverlight's Colors has many more colours than these two, so a Brush attribute naming
        /// any other colour ends in a NullReferenceException in LoadComponent, and Device shows
        /// other brush colours by their Color.ToString() text.
        /// </summary>
        public static Color Black => new Color(255, 0, 0, 0);

        public static Color Cyan => new Color(255, 0, 255, 255);
    }
}

namespace System.Windows.Threading
{
    /// <summary>Ticks on the device's one UI thread, between its other work.</summary>
    public class DispatcherTimer
    {
        internal DateTime due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            due = DateTime.Now + Interval;
            if (!Device.Timers.Contains(this))
                Device.Timers.Add(this);
        }

        public void Stop()
        {
            Device.Timers.Remove(this);
        }

        internal void OnTick()
        {
            due = DateTime.Now + Interval;
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}

// Named in the app's usings only.
namespace System.Windows.Ink
{
    internal class Placeholder
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Placeholder
    {
    }
}
