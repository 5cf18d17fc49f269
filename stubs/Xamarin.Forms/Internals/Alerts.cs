// Stand-in for Xamarin.Forms: alerts, action sheets and prompts (Page.DisplayAlert/DisplayActionSheet/DisplayPromptAsync)
// stay pending until the user answers them.
//
// Hooks for the host (the text screen, a test):
//   Alerts.Pending              the open alerts, oldest first (the one on top of the screen is Alerts.Top, the newest).
//   Alerts.Changed              raised (on any thread) when an alert opens or is answered.
//   PendingAlert.Kind/Title/Message/Choices  what the user sees; Choices are the buttons in display order.
//   PendingAlert.Choose(text)   tap a button (Alert: accept -> true, cancel -> false; ActionSheet: the button's text;
//                               Prompt: accept -> the text given by Submit/InitialValue, cancel -> null).
//   PendingAlert.Submit(text)   Prompt only: type text and tap accept.
//   PendingAlert.Dismiss()      the back button (Alert -> false, ActionSheet -> the cancel text or null, Prompt -> null).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms.Internals
{
    public enum AlertKind
    {
        Alert,
        ActionSheet,
        Prompt
    }

    public class PendingAlert
    {
        private readonly TaskCompletionSource<object> _result = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal PendingAlert(AlertKind kind, Page page, string title, string message, string accept, string cancel, string destruction,
            IList<string> buttons)
        {
            Kind = kind;
            Page = page;
            Title = title;
            Message = message;
            Accept = accept;
            Cancel = cancel;
            Destruction = destruction;
            Buttons = new List<string>(buttons ?? new string[0]).AsReadOnly();
            var choices = new List<string>();
            choices.AddRange(Buttons);
            if (destruction != null)
            {
                choices.Add(destruction);
            }
            if (accept != null)
            {
                choices.Add(accept);
            }
            if (cancel != null)
            {
                choices.Add(cancel);
            }
            Choices = choices.AsReadOnly();
        }

        public AlertKind Kind { get; }

        /// <summary>The page that opened the alert.</summary>
        public Page Page { get; }

        public string Title { get; }

        public string Message { get; }

        public string Accept { get; }

        public string Cancel { get; }

        public string Destruction { get; }

        /// <summary>ActionSheet: the other buttons.</summary>
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>Every button the user can tap, in display order.</summary>
        public IReadOnlyList<string> Choices { get; }

        public string Placeholder { get; internal set; }

        public string InitialValue { get; internal set; }

        public int MaxLength { get; internal set; } = -1;

        public Keyboard Keyboard { get; internal set; }

        public bool IsAnswered => _result.Task.IsCompleted;

        internal Task<object> Result => _result.Task;

        public void Choose(string choice)
        {
            if (choice == null || !((IList<string>)Choices).Contains(choice))
            {
                throw new ArgumentException($"\"{choice}\" is not a button of this alert.", nameof(choice));
            }
            switch (Kind)
            {
                case AlertKind.Alert:
                    Complete(choice == Accept && Accept != null);
                    break;
                case AlertKind.ActionSheet:
                    Complete(choice);
                    break;
                default:
                    Complete(choice == Accept ? InitialValue ?? "" : null);
                    break;
            }
        }

        public void Submit(string text)
        {
            if (Kind != AlertKind.Prompt)
            {
                throw new InvalidOperationException("Only a prompt takes text.");
            }
            if (MaxLength >= 0 && text != null && text.Length > MaxLength)
            {
                text = text.Substring(0, MaxLength);
            }
            Complete(text ?? "");
        }

        public void Dismiss()
        {
            switch (Kind)
            {
                case AlertKind.Alert:
                    Complete(false);
                    break;
                case AlertKind.ActionSheet:
                    Complete(Cancel);
                    break;
                default:
                    Complete(null);
                    break;
            }
        }

        public override string ToString() => $"{Kind}: {Title} {Message} [{string.Join(" | ", Choices)}]";

        private void Complete(object value)
        {
            if (_result.TrySetResult(value))
            {
                Alerts.Remove(this);
            }
        }
    }

    public static class Alerts
    {
        private static readonly object s_gate = new object();
        private static readonly List<PendingAlert> s_pending = new List<PendingAlert>();

        public static event EventHandler Changed;

        public static IReadOnlyList<PendingAlert> Pending
        {
            get
            {
                lock (s_gate)
                {
                    return s_pending.ToArray();
                }
            }
        }

        public static PendingAlert Top
        {
            get
            {
                lock (s_gate)
                {
                    return s_pending.Count > 0 ? s_pending[s_pending.Count - 1] : null;
                }
            }
        }

        internal static PendingAlert Show(PendingAlert alert)
        {
            lock (s_gate)
            {
                s_pending.Add(alert);
            }
            Changed?.Invoke(null, EventArgs.Empty);
            return alert;
        }

        internal static void Remove(PendingAlert alert)
        {
            lock (s_gate)
            {
                s_pending.Remove(alert);
            }
            Changed?.Invoke(null, EventArgs.Empty);
        }
    }
}
