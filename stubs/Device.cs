// Stand-in for the phone itself: its one UI thread, its screen, touch and Back key, on a console.
// It starts the app as the phone does, takes lines from its input (tap NAME, type NAME TEXT, back,
// wait MS) and prints the named elements of the page on show after each line, and again whenever
// they change while it waits.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneStandIn
{
    public static class Device
    {
        internal static PhoneApplicationFrame Frame;
        internal static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        private static readonly Queue<Action> posted = new Queue<Action>();
        private static TextWriter screen;
        private static Control focused;
        private static bool ended;

        internal static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        /// <summary>
        /// Creates the app, raises Launching, opens the first page and runs the UI thread until the
        /// app closes or stops.
        /// </summary>
        public static void Run(Func<Application> createApp, string firstPage, TextReader input, TextWriter output)
        {
            Frame = null;
            Timers.Clear();
            posted.Clear();
            PhoneApplicationService.Current = null;
            focused = null;
            ended = false;
            screen = output;
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (string line; (line = input.ReadLine()) != null;)
                    lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            Guard(() =>
            {
                createApp();
                PhoneApplicationService.Current.OnLaunching();
                Frame.Navigate(new Uri(firstPage, UriKind.Relative));
            });
            string shown = null;
            DateTime waitUntil = DateTime.MinValue;
            while (!ended)
            {
                while (!ended && posted.Count > 0)
                    Guard(posted.Dequeue());
                foreach (DispatcherTimer timer in Timers.ToArray())
                    if (!ended && Timers.Contains(timer) && timer.due <= DateTime.Now)
                        Guard(timer.OnTick);
                string showing = Screen();
                if (showing != shown)
                    output.Write(shown = showing);
                if (ended)
                    break;

                TimeSpan pause = Timers.Count > 0 ? Timers.Min(timer => timer.due) - DateTime.Now : TimeSpan.FromMilliseconds(50);
                pause = TimeSpan.FromMilliseconds(Math.Max(1, Math.Ceiling(pause.TotalMilliseconds)));
                TimeSpan waiting = waitUntil - DateTime.Now;
                if (waiting > TimeSpan.Zero)
                    Thread.Sleep(pause < waiting ? pause : waiting);
                else if (lines.TryTake(out string line, pause))
                {
                    waitUntil = Do(line);
                    shown = null;
                }
                else if (lines.IsCompleted)
                    Guard(Close);
            }
        }

        private static DateTime Do(string line)
        {
            string[] words = line.Split(' ', 3);
            object named = words.Length > 1 ? (Frame?.Content as FrameworkElement)?.FindName(words[1]) : null;
            switch (words[0])
            {
                case "wait" when words.Length > 1 && int.TryParse(words[1], out int ms):
                    return DateTime.Now.AddMilliseconds(ms);
                case "back":
                    Guard(Back);
                    break;
                case "tap" when named is Control control:
                    Guard(() =>
                    {
                        Focus(control);
                        (control as Button)?.OnClick();
                    });
                    break;
                case "type" when named is TextBox box:
                    Guard(() =>
                    {
                        Focus(box);
                        // The whole text is set in one assignment; the phone's keyboard enters it
                        // key by key, and the TextBox in this stub has no text-changed event to
                        // raise.
                        box.Text = words.Length > 2 ? words[2] : string.Empty;
                    });
                    break;
                case "tap":
                case "type":
                    screen.WriteLine("Nothing named '" + words.ElementAtOrDefault(1) + "' to " + words[0] + " on this page.");
                    break;
                default:
                    screen.WriteLine("Commands: tap NAME, type NAME TEXT, back, wait MS.");
                    break;
            }
            return DateTime.MinValue;
        }

        private static void Focus(Control control)
        {
            if (control == focused)
                return;
            focused = control;
            control.OnGotFocus();
        }

        private static void Back()
        {
            var e = new CancelEventArgs();
            (Frame.Content as PhoneApplicationPage)?.OnBackKeyPress(e);
            if (e.Cancel || Frame.navigating)
                return;
            if (Frame.CanGoBack)
                Frame.GoBack();
            else
                Close();
        }

        private static void Close()
        {
            ended = true;
            PhoneApplicationService.Current?.OnClosing();
            screen.WriteLine("The app has closed.");
        }

        /// <summary>
        /// Runs the app's code; what it throws goes to Application.UnhandledException and, not
        /// handled there, ends the app.
        /// </summary>
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Exception error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                var e = new ApplicationUnhandledExceptionEventArgs(error, false);
                Application.Current?.OnUnhandledException(e);
                if (!e.Handled)
                {
                    ended = true;
                    screen.WriteLine("The app stopped: " + error);
                }
            }
        }

        private static string Screen()
        {
            var text = new StringBuilder("----" + Environment.NewLine);
            Show(Application.Current?.RootVisual, text);
            return text.ToString();
        }

        private static void Show(object element, StringBuilder text)
        {
            switch (element)
            {
                case Panel panel:
                    foreach (UIElement child in panel.Children)
                        Show(child, text);
                    break;
                case Button button:
                    string colour = button.Background is SolidColorBrush brush
                        ? " " + (typeof(Colors).GetProperties().FirstOrDefault(p => p.GetValue(null).Equals(brush.Color))?.Name ?? brush.Color.ToString())
                        : string.Empty;
                    text.AppendLine(button.Name + ": <" + button.Content + ">" + colour);
                    break;
                case ContentControl control:
                    Show(control.Content, text);
                    break;
                case TextBox box:
                    text.AppendLine(box.Name + ": [" + box.Text + "]");
                    break;
                case TextBlock block:
                    text.AppendLine(block.Name + ": " + block.Text);
                    break;
            }
        }
    }
}
