// Stand-in for Mono.Android: Android.Content.Intent (action, data URI and its scheme, string extras, flags, target).
using System;
using System.Collections.Generic;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();
        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>An explicit intent for an activity class of the app.</summary>
        public Intent(Context packageContext, Type type)
        {
            Package = packageContext?.PackageName;
            Component = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Scheme => Data?.Scheme;

        public string Package { get; set; }

        /// <summary>The activity class an explicit intent starts.</summary>
        public Type Component { get; }

        public ActivityFlags Flags { get; set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            _categories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out string value) ? value : null;

        public void RemoveExtra(string name) => _extras.Remove(name);

        public override string ToString() => $"Intent {{ act={Action} dat={Data} pkg={Package} cmp={Component?.FullName} }}";
    }
}
