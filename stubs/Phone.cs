// Stand-in for the Windows Phone 7 parts of the runtime that the app uses (Microsoft.Phone and
// System.Windows.Navigation): the frame and its pages, navigation and the application service.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using PhoneStandIn;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        /// <summary>
        /// Only OnNavigatedTo is called on pages here; the phone also calls OnNavigatingFrom and
        /// OnNavigatedFrom on the page being left, which this stub lacks.
        /// </summary>
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }

    /// <summary>
    /// Navigates as the phone does: after the handler that asked for it has returned.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        internal bool navigating;

        public PhoneApplicationFrame()
        {
            // The phone shows the first frame that the app creates.
            Device.Frame ??= this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal bool CanGoBack => backStack.Count > 0;

        public bool Navigate(Uri source)
        {
            navigating = true;
            Device.Post(() =>
            {
                navigating = false;
                string[] parts = source.OriginalString.Split('?', 2);
                var assembly = Application.Current.GetType().Assembly;
                XDocument xaml = Application.ReadXaml(assembly, parts[0].TrimStart('/'));
                if (xaml == null)
                {
                    // These args carry nothing, while the phone's give the failing Uri and the
                    // Exception.
                    NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                    return;
                }
                var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(xaml.Root.Attribute(Application.X + "Class").Value, true));
                page.NavigationService = new NavigationService(this);
                page.NavigationContext = new NavigationContext
                {
                    QueryString = parts.Length < 2 ? new Dictionary<string, string>() : parts[1].Split('&')
                        .Select(pair => pair.Split('=', 2))
                        .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => Uri.UnescapeDataString(pair.ElementAtOrDefault(1) ?? ""))
                };
                if (Content is PhoneApplicationPage current)
                    backStack.Push(current);
                Show(page);
            });
            // This stub returns true in every case, even when the XAML is missing and
            // NavigationFailed follows.
            return true;
        }

        public void GoBack()
        {
            navigating = true;
            Device.Post(() =>
            {
                navigating = false;
                Show(backStack.Pop());
            });
        }

        private void Show(PhoneApplicationPage page)
        {
            Content = page;
            page.OnNavigatedTo(new NavigationEventArgs());
            // NavigationEventArgs here carry nothing; the phone's give the Uri and the new
            // content.
            Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }
}

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public sealed class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; internal set; }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; internal set; }

        /// <summary>
        /// Only stored: nothing in this stub reads it, while on the phone Disabled keeps the screen
        /// from locking when the user is idle.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        // The device neither sends the app to the background nor brings it back.
#pragma warning disable CS0067
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        internal void OnLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }
}
