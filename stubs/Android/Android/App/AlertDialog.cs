// Stand-in for Mono.Android: Android.App.AlertDialog and its Builder. A shown dialog stays open (AlertDialog.Showing)
// until the user taps one of its buttons (Click) or dismisses it with the back key (Cancel: no button handler runs,
// CancelEvent is raised, as on a phone where the dialog is cancelable).
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        /// <summary>The button: -1 positive, -2 negative, -3 neutral.</summary>
        public int Which { get; }
    }

    public class AlertDialog : Java.Lang.Object
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        private static readonly object s_gate = new object();
        private static readonly List<AlertDialog> s_showing = new List<AlertDialog>();

        private readonly List<KeyValuePair<int, string>> _buttons = new List<KeyValuePair<int, string>>();
        private readonly Dictionary<int, EventHandler<DialogClickEventArgs>> _handlers = new Dictionary<int, EventHandler<DialogClickEventArgs>>();

        private AlertDialog()
        {
        }

        /// <summary>The open dialogs, oldest first (the last one is on top).</summary>
        public static IReadOnlyList<AlertDialog> Showing
        {
            get
            {
                lock (s_gate)
                {
                    return s_showing.ToArray();
                }
            }
        }

        public string Message { get; private set; }

        /// <summary>Raised when the user cancels the dialog (back key or a tap outside).</summary>
        public event EventHandler CancelEvent;

        /// <summary>The buttons' texts as Android lays them out: neutral, negative, positive.</summary>
        public IReadOnlyList<string> Buttons
        {
            get
            {
                var texts = new List<string>();
                foreach (int which in new[] { ButtonNeutral, ButtonNegative, ButtonPositive })
                {
                    foreach (KeyValuePair<int, string> button in _buttons)
                    {
                        if (button.Key == which)
                        {
                            texts.Add(button.Value);
                        }
                    }
                }
                return texts;
            }
        }

        /// <summary>The user taps the button with this text: the dialog closes and the button's handler runs.</summary>
        public void Click(string text)
        {
            foreach (KeyValuePair<int, string> button in _buttons)
            {
                if (button.Value == text)
                {
                    Dismiss();
                    _handlers[button.Key]?.Invoke(this, new DialogClickEventArgs(button.Key));
                    return;
                }
            }
            throw new ArgumentException($"\"{text}\" is not a button of this dialog.", nameof(text));
        }

        /// <summary>The back key (or a tap outside): the dialog closes, no button handler runs.</summary>
        public void Cancel()
        {
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Dismiss()
        {
            lock (s_gate)
            {
                s_showing.Remove(this);
            }
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context)
            {
                if (context == null)
                {
                    throw new ArgumentNullException(nameof(context));
                }
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonPositive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNegative, text, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNeutral, text, handler);

            public AlertDialog Show()
            {
                lock (s_gate)
                {
                    s_showing.Add(_dialog);
                }
                return _dialog;
            }

            private Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog._buttons.RemoveAll(b => b.Key == which);
                _dialog._buttons.Add(new KeyValuePair<int, string>(which, text));
                _dialog._handlers[which] = handler;
                return this;
            }
        }
    }
}
