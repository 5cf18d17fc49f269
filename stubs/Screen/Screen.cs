// Stand-in for the phone's display and touch: a text screen. It pumps the app's main loop (Xamarin.Forms stand-in), shows
// what the phone shows (the visible page, an open dialog or alert over it, notifications and what the app asked other
// apps to open) and drives only the controls, as a finger would.
//
// Commands (one a line): tap N | type N text | slide N left|right | back | sleep | resume | push {json} | quit
// (an empty line waits for the app again and shows the screen anew).
// From code: new Screen(reader, writer) { Activity = activity }.Run(), or Execute("tap 3") and Render() step by step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using AlertDialog = Android.App.AlertDialog;
using MotionEvent = Android.Views.MotionEvent;
using MotionEventActions = Android.Views.MotionEventActions;

namespace PhoneScreen
{
    public class Screen
    {
        public const string Help = "commands: tap N | type N text | slide N left|right | back | sleep | resume | push {\"title\":..,\"key\":\"value\"} | quit";

        private readonly TextReader _input;
        private readonly TextWriter _output;
        private readonly List<Target> _targets = new List<Target>();
        private readonly List<Line> _lines = new List<Line>();
        private readonly HashSet<Android.App.Notification> _notificationsShown = new HashSet<Android.App.Notification>();
        private int _requestsShown;
        private int _startedShown;
        private int _tappableDepth;
        private bool _asleep;
        private Page _page;

        public Screen(TextReader input, TextWriter output)
        {
            _input = input;
            _output = output;
        }

        /// <summary>The app's activity: touches pass through it, sleep/resume run its life cycle (null: only the app's).</summary>
        public Android.App.Activity Activity { get; set; }

        /// <summary>After a command the screen waits until the app has done nothing for this long (timer ticks aside).</summary>
        public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(300);

        public TimeSpan MaxWait { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>The last exception the app threw on the main loop or in a control (a crash on a phone).</summary>
        public Exception LastError { get; private set; }

        private bool InBackground => Activity != null ? Android.App.Activity.Foreground != Activity : _asleep;

        /// <summary>Shows the screen, then reads commands until "quit" or the end of the input (an empty line shows the screen again).</summary>
        public void Run()
        {
            Settle();
            _output.Write(Render());
            _output.WriteLine(Help);
            string line;
            while ((line = ReadLine()) != null)
            {
                if (line.Trim().Length > 0 && !Execute(line))
                {
                    break;
                }
                if (line.Trim().Length == 0)
                {
                    Settle();
                }
                _output.Write(Render());
            }
        }

        /// <summary>Waits for the next line of input while the app goes on running (its timers, e.g. the automatic logout).</summary>
        private string ReadLine()
        {
            var read = System.Threading.Tasks.Task.Run(() => _input.ReadLine());
            while (!read.IsCompleted)
            {
                try
                {
                    MainLoop.RunUntil(() => read.IsCompleted, TimeSpan.FromMinutes(1));
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }
            return read.Result;
        }

        /// <summary>Runs one command and waits until the app settles; false for "quit".</summary>
        public bool Execute(string command)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0].ToLowerInvariant() : "";
            try
            {
                switch (verb)
                {
                    case "quit":
                        return false;
                    case "tap":
                    case "type":
                    case "slide":
                        Target target = TargetOf(words);
                        if (target != null)
                        {
                            Touch(target, verb, command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.None).ElementAtOrDefault(2) ?? "");
                        }
                        break;
                    case "back":
                        Back();
                        break;
                    case "sleep":
                        Sleep();
                        break;
                    case "resume":
                        Resume();
                        break;
                    case "push":
                        Push(words.Length > 1 ? command.Trim().Substring(4).Trim() : "{}");
                        break;
                    default:
                        _output.WriteLine("? " + Help);
                        return true;
                }
            }
            catch (Exception e)
            {
                Crash(e);
            }
            Settle();
            return true;
        }

        /// <summary>Pumps the main loop until the app has been quiet for <see cref="Quiet"/>.</summary>
        public void Settle()
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    MainLoop.Settle(Quiet, MaxWait);
                    return;
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }
        }

        /// <summary>The number of the first control whose line contains the text, or else of the first control below the
        /// first line that contains it, as a label names the entry under it (0: none).</summary>
        public int NumberOf(string text)
        {
            Render(false);
            Line line = _lines.FirstOrDefault(l => l.Number > 0 && l.Text.Contains(text));
            int label = _lines.FindIndex(l => l.Text.Contains(text));
            return line.Number > 0 || label < 0 ? line.Number : _lines.Skip(label).FirstOrDefault(l => l.Number > 0).Number;
        }

        /// <summary>What the phone shows now, as text; the numbers are those the next command refers to.</summary>
        public string Render() => Render(true);

        private string Render(bool messages)
        {
            _targets.Clear();
            _lines.Clear();
            _page = Phone.VisiblePage;
            if (InBackground)
            {
                Add(0, "(the app is in the background: `resume` brings it back)");
            }
            else if (_page == null)
            {
                Add(0, "(blank screen)");
            }
            else
            {
                string title = string.IsNullOrEmpty(_page.Title) ? "" : _page.Title + " ";
                Add(0, $"== {title}({_page.GetType().Name}) ==");
                AlertDialog dialog = AlertDialog.Showing.LastOrDefault();
                PendingAlert alert = Alerts.Top;
                if (dialog != null)
                {
                    RenderDialog(dialog);
                }
                else if (alert != null)
                {
                    RenderAlert(alert);
                }
                else
                {
                    RenderBars();
                    Walk(_page, 0);
                }
            }
            if (messages)
            {
                RenderMessages();
            }
            var text = new StringBuilder();
            foreach (Line line in _lines)
            {
                text.Append(' ', 2 * line.Depth).AppendLine(line.Text);
            }
            return text.ToString();
        }

        private void RenderDialog(AlertDialog dialog)
        {
            Add(0, "+-- dialog --");
            AddText(1, dialog.Message);
            foreach (string button in dialog.Buttons)
            {
                string choice = button;
                AddTarget(1, $"button \"{choice}\"", new Target { Tap = () => dialog.Click(choice) });
            }
            Add(0, "+--");
        }

        private void RenderAlert(PendingAlert alert)
        {
            Add(0, alert.Kind == AlertKind.ActionSheet ? "+-- choose --" : "+-- alert --");
            AddText(1, alert.Title);
            AddText(1, alert.Message);
            if (alert.Kind == AlertKind.Prompt)
            {
                AddTarget(1, $"entry \"{alert.InitialValue}\" {alert.Placeholder}".TrimEnd(), new Target { Type = alert.Submit });
            }
            foreach (string choice in alert.Choices)
            {
                string chosen = choice;
                AddTarget(1, $"button \"{chosen}\"", new Target { Tap = () => alert.Choose(chosen) });
            }
            Add(0, "+--");
        }

        /// <summary>The bars above the page: the menu (burger) button, the back arrow and the toolbar items.</summary>
        private void RenderBars()
        {
            var chain = new List<Page>();
            Page page = Phone.ModalStack.LastOrDefault() ?? Application.Current?.MainPage;
            while (page != null)
            {
                chain.Add(page);
                switch (page)
                {
                    case NavigationPage navigation:
                        page = navigation.CurrentPage;
                        break;
                    case MasterDetailPage masterDetail:
                        page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
                        break;
                    case TabbedPage tabbed:
                        page = tabbed.CurrentPage;
                        break;
                    default:
                        page = null;
                        break;
                }
            }
            MasterDetailPage menu = chain.OfType<MasterDetailPage>().LastOrDefault();
            if (menu != null)
            {
                AddTarget(0, menu.IsPresented ? "menu ☰ (close)" : "menu ☰", new Target { Tap = () => menu.IsPresented = !menu.IsPresented });
            }
            NavigationPage stack = _page.Parent as NavigationPage;
            if (stack != null && stack.StackDepth > 1 && NavigationPage.GetHasNavigationBar(_page) && NavigationPage.GetHasBackButton(_page))
            {
                AddTarget(0, "back ←", new Target { Tap = () => stack.PopAsync() });
            }
            foreach (ToolbarItem item in chain.SelectMany(p => p.ToolbarItems).Distinct())
            {
                string text = !string.IsNullOrEmpty(item.Text) ? item.Text : (item.IconImageSource as FileImageSource)?.File ?? "";
                AddTarget(0, $"toolbar \"{text}\"" + (item.IsEnabled ? "" : " (disabled)"), new Target { Tap = item.Activate });
            }
            var tabs = chain.OfType<TabbedPage>().LastOrDefault();
            if (tabs != null)
            {
                foreach (Page tab in tabs.Children)
                {
                    Page chosen = tab;
                    AddTarget(0, $"tab \"{tab.Title}\"" + (tab == tabs.CurrentPage ? " (shown)" : ""), new Target { Tap = () => tabs.CurrentPage = chosen });
                }
            }
        }

        private void RenderMessages()
        {
            foreach (Android.App.Notification notification in Android.App.NotificationManager.FromContext(null).ActiveNotifications)
            {
                if (_notificationsShown.Add(notification))
                {
                    Add(0, $"(notification) {notification}");
                }
            }
            IReadOnlyList<string> requests = Xamarin.Essentials.ExternalRequests.Items;
            for (; _requestsShown < requests.Count; _requestsShown++)
            {
                Add(0, $"(opened) {requests[_requestsShown]}");
            }
            IReadOnlyList<Android.Content.Intent> started = Android.Content.Context.StartedActivities;
            for (; _startedShown < started.Count; _startedShown++)
            {
                Add(0, $"(started app) {started[_startedShown].Package}");
            }
        }

        private void Walk(Element element, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible || element is Page && element != _page)
            {
                return;
            }
            if (element is View view && view.GestureRecognizers.Count > 0)
            {
                var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                var pans = view.GestureRecognizers.OfType<PanGestureRecognizer>().ToList();
                var swipes = view.GestureRecognizers.OfType<SwipeGestureRecognizer>().ToList();
                if (taps.Count + pans.Count + swipes.Count > 0)
                {
                    var target = new Target();
                    if (taps.Count > 0)
                    {
                        target.Tap = () => taps.ForEach(t => t.SendTapped(view));
                    }
                    if (pans.Count + swipes.Count > 0)
                    {
                        target.Slide = direction => SlideOver(view, pans, swipes, direction);
                    }
                    string kind = taps.Count > 0 ? "tap" : "slide";
                    string hint = pans.Count > 0 ? " (slide)" : swipes.Count > 0 ? $" (swipe {string.Join("/", swipes.Select(s => s.Direction)).ToLowerInvariant()})" : "";
                    Group(depth, kind, view, target, hint, () => Content(view, depth + 1));
                    return;
                }
            }
            Content(element, depth);
        }

        private void Content(Element element, int depth)
        {
            switch (element)
            {
                case Label label:
                    string text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
                    AddText(depth, text);
                    foreach (Span span in label.FormattedText?.Spans ?? new List<Span>())
                    {
                        var links = span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                        if (links.Count > 0)
                        {
                            AddTarget(depth, $"link \"{span.Text}\"", new Target { Tap = () => links.ForEach(t => t.SendTapped(label)) });
                        }
                    }
                    return;
                case Entry entry:
                    string shown = entry.IsPassword ? new string('•', entry.Text?.Length ?? 0) : entry.Text;
                    AddTarget(depth, $"entry \"{shown}\" {entry.Placeholder}".TrimEnd() + Flags(entry, entry.IsPassword ? "password" : null),
                        new Target { Tap = () => entry.Focus(), Type = t => TypeInto(entry, t) });
                    return;
                case Editor editor:
                    AddTarget(depth, $"editor \"{editor.Text}\" {editor.Placeholder}".TrimEnd() + Flags(editor, null),
                        new Target { Tap = () => editor.Focus(), Type = t => TypeInto(editor, t) });
                    return;
                case Button button:
                    string caption = !string.IsNullOrEmpty(button.Text) ? button.Text : (button.ImageSource as FileImageSource)?.File ?? "";
                    AddTarget(depth, $"button \"{caption}\"" + Flags(button, null), new Target { Tap = button.SendClicked });
                    return;
                case Switch toggle:
                    AddTarget(depth, "switch " + (toggle.IsToggled ? "on" : "off") + Flags(toggle, null), new Target { Tap = () => Toggle(toggle, () => toggle.IsToggled = !toggle.IsToggled) });
                    return;
                case CheckBox check:
                    AddTarget(depth, "checkbox " + (check.IsChecked ? "[x]" : "[ ]") + Flags(check, null), new Target { Tap = () => Toggle(check, () => check.IsChecked = !check.IsChecked) });
                    return;
                case WebView web:
                    AddText(depth, "web: " + (web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource ? "(page)" : ""));
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                    {
                        Add(depth, "(busy)");
                    }
                    return;
                case ListView list:
                    for (int i = 0; i < list.Cells.Count; i++)
                    {
                        Cell cell = list.Cells[i];
                        int row = i;
                        Group(depth, "row", cell, new Target { Tap = () => list.NotifyRowTapped(row) }, "", () =>
                        {
                            if (cell is TextCell textCell)
                            {
                                AddText(depth + 1, textCell.Text);
                                AddText(depth + 1, textCell.Detail);
                            }
                            else
                            {
                                foreach (Element child in cell.LogicalChildren)
                                {
                                    Walk(child, depth + 1);
                                }
                            }
                        });
                    }
                    return;
            }
            if (element.GetType().GetProperty("FileName")?.GetValue(element) is string video && video.Length > 0)
            {
                // a video player (device view) shows the file it plays
                AddText(depth, "video " + video);
            }
            if (element.GetType().GetProperty("BarcodeValue")?.GetValue(element) is string barcode && barcode.Length > 0)
            {
                // a barcode image is shown as the text a scanner reads from it
                AddText(depth, "qr code " + barcode);
            }
            if (_tappableDepth > 0 && element.LogicalChildren.Count == 0 && element.GetType().GetProperties().FirstOrDefault(p => p.Name == "Source" && typeof(ImageSource).IsAssignableFrom(p.PropertyType))?.GetValue(element) is ImageSource source)
            {
                // an image (Image, or an icon control) is shown only where it can be tapped
                _lines.Add(new Line(depth, "image " + (source is FileImageSource file ? file.File : source.ToString()), 0, true));
            }
            foreach (Element child in element.LogicalChildren)
            {
                Walk(child, depth);
            }
        }

        /// <summary>A tappable thing with content: one line when its content is only text, else its content below it.</summary>
        private void Group(int depth, string kind, Element element, Target target, string hint, Action content)
        {
            bool enabled = !(element is VisualElement visual) || visual.IsEnabled;
            int number = AddTarget(depth, "", enabled ? target : new Target());
            int start = _lines.Count;
            _tappableDepth++;
            content();
            _tappableDepth--;
            List<Line> inner = _lines.GetRange(start, _lines.Count - start);
            string head = $"[{number}] {kind}";
            string flags = (enabled ? "" : " (disabled)") + hint;
            if (inner.All(l => l.Number == 0))
            {
                List<string> texts = inner.Where(l => !l.IsImage).Select(l => l.Text.Trim()).Where(t => t.Length > 0).ToList();
                if (texts.Count == 0)
                {
                    texts = inner.Select(l => l.Text.Trim()).ToList();
                }
                _lines.RemoveRange(start, inner.Count);
                string summary = texts.Count > 0 ? string.Join(" · ", texts) : "(" + element.GetType().Name + ")";
                _lines[start - 1] = new Line(depth, $"{head}: {summary}{flags}", number, false);
            }
            else
            {
                _lines[start - 1] = new Line(depth, $"{head}: ({element.GetType().Name}){flags}", number, false);
            }
        }

        private static string Flags(InputView view, string kind) => Flags((VisualElement)view, view.IsReadOnly ? "read-only" : kind);

        private static string Flags(VisualElement view, string kind)
        {
            var flags = new List<string>();
            if (kind != null)
            {
                flags.Add(kind);
            }
            if (!view.IsEnabled)
            {
                flags.Add("disabled");
            }
            return flags.Count > 0 ? " (" + string.Join(", ", flags) + ")" : "";
        }

        private static void TypeInto(InputView view, string text)
        {
            if (!view.IsEnabled || view.IsReadOnly)
            {
                return;
            }
            view.Focus();
            view.Text = view.MaxLength >= 0 && text.Length > view.MaxLength ? text.Substring(0, view.MaxLength) : text;
            view.SendCompleted();
            view.Unfocus();
        }

        private static void Toggle(VisualElement view, Action toggle)
        {
            if (view.IsEnabled)
            {
                toggle();
            }
        }

        /// <summary>
        /// Views are not laid out, but a slide goes as far as the slid view and its parts are wide (a slider's thumb against its
        /// track): a view without a size gets the width it requests, else the width of its parent.
        /// </summary>
        private static void GiveSize(Element element, double width)
        {
            if (element is VisualElement visual)
            {
                if (visual.Width <= 0)
                {
                    visual.Layout(new Rectangle(0, 0, visual.WidthRequest > 0 ? visual.WidthRequest : width, visual.HeightRequest > 0 ? visual.HeightRequest : 50));
                }
                width = visual.Width;
            }
            foreach (Element child in element.LogicalChildren)
            {
                GiveSize(child, width);
            }
        }

        private static void SlideOver(View view, List<PanGestureRecognizer> pans, List<SwipeGestureRecognizer> swipes, SwipeDirection direction)
        {
            GiveSize(view, view.Width > 0 ? view.Width : Application.Current?.MainPage?.Width ?? 400);
            double distance = view.Width * (direction == SwipeDirection.Left ? -1 : 1);
            foreach (PanGestureRecognizer pan in pans)
            {
                pan.SendPan(view, GestureStatus.Started, 0, 0);
                pan.SendPan(view, GestureStatus.Running, distance, 0);
                pan.SendPan(view, GestureStatus.Completed, distance, 0);
            }
            foreach (SwipeGestureRecognizer swipe in swipes)
            {
                swipe.SendSwiped(view, direction);
            }
        }

        private Target TargetOf(string[] words)
        {
            if (words.Length < 2 || !int.TryParse(words[1], out int number) || number < 1 || number > _targets.Count)
            {
                _output.WriteLine($"? no control {(words.Length > 1 ? words[1] : "")} on the screen");
                return null;
            }
            return _targets[number - 1];
        }

        /// <summary>A finger touches the screen (the activity sees it first), taps, types or slides, and lifts.</summary>
        private void Touch(Target target, string verb, string argument)
        {
            Action action = null;
            if (verb == "tap" && target.Tap != null)
            {
                action = target.Tap;
            }
            else if (verb == "type" && target.Type != null)
            {
                action = () => target.Type(argument);
            }
            else if (verb == "slide" && target.Slide != null)
            {
                action = () => target.Slide(argument.Trim().ToLowerInvariant() == "left" ? SwipeDirection.Left : SwipeDirection.Right);
            }
            if (action == null)
            {
                _output.WriteLine($"? that control can't be used with \"{verb}\"");
                return;
            }
            Activity?.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Down));
            action();
            Activity?.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Up));
        }

        private void Back()
        {
            AlertDialog dialog = AlertDialog.Showing.LastOrDefault();
            if (dialog != null)
            {
                dialog.Cancel();
            }
            else if (Activity != null)
            {
                Activity.OnBackPressed();
            }
            else if (!Phone.PressBack())
            {
                Sleep();
            }
        }

        private void Sleep()
        {
            if (InBackground)
            {
                return;
            }
            _asleep = true;
            if (Activity != null)
            {
                Activity.PerformPause();
                Activity.PerformStop();
            }
            else
            {
                Application.Current?.SendSleep();
            }
        }

        private void Resume()
        {
            if (!InBackground)
            {
                return;
            }
            _asleep = false;
            if (Activity != null)
            {
                Activity.PerformRestart();
                Activity.PerformStart();
                Activity.PerformResume();
            }
            else
            {
                Application.Current?.SendResume();
            }
        }

        /// <summary>A push message arrives: {"title": "...", "data": {...}} or {"title": "...", "key": "value", ...}.</summary>
        private void Push(string json)
        {
            string title = null;
            var data = new Dictionary<string, string>();
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json);
            }
            catch (JsonException)
            {
                _output.WriteLine("? push takes a JSON object, e.g. push {\"title\":\"Unterschriftenmappe\",\"payload\":\"...\"}");
                return;
            }
            using (document)
            {
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    if (property.Name == "title")
                    {
                        title = property.Value.GetString();
                    }
                    else if (property.Name == "data" && property.Value.ValueKind == JsonValueKind.Object)
                    {
                        foreach (JsonProperty item in property.Value.EnumerateObject())
                        {
                            data[item.Name] = item.Value.ValueKind == JsonValueKind.String ? item.Value.GetString() : item.Value.GetRawText();
                        }
                    }
                    else
                    {
                        data[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
                    }
                }
            }
            var message = new WindowsAzure.Messaging.NotificationHubs.NotificationMessage(title, data);
            if (!WindowsAzure.Messaging.NotificationHubs.NotificationHub.Deliver(message))
            {
                _output.WriteLine("(the push went nowhere: the app has not registered for push messages)");
            }
        }

        private void Crash(Exception e)
        {
            LastError = e;
            string[] lines = e.ToString().Split('\n');
            _output.WriteLine("!! the app threw: " + string.Join("\n   ", lines.Take(12)).TrimEnd());
        }

        private int AddTarget(int depth, string text, Target target)
        {
            _targets.Add(target);
            int number = _targets.Count;
            _lines.Add(new Line(depth, $"[{number}] {text}", number, false));
            return number;
        }

        private void AddText(int depth, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                if (line.Trim().Length > 0)
                {
                    Add(depth, line.Trim());
                }
            }
        }

        private void Add(int depth, string text) => _lines.Add(new Line(depth, text, 0, false));

        private sealed class Target
        {
            public Action Tap;
            public Action<string> Type;
            public Action<SwipeDirection> Slide;
        }

        private readonly struct Line
        {
            public Line(int depth, string text, int number, bool isImage)
            {
                Depth = depth;
                Text = text;
                Number = number;
                IsImage = isImage;
            }

            public int Depth { get; }

            public string Text { get; }

            public int Number { get; }

            public bool IsImage { get; }
        }
    }
}
