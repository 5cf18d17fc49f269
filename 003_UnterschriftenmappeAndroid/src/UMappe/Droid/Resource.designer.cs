// Stand-in for the Resource.designer.cs that Xamarin.Android generates from the head's Resources/ folder (the folder is
// not in the repository): the ids of the resources the head names.
namespace UMappe.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int PushNotification = 0x7f020000;
        }

        public partial class Layout
        {
            public const int Tabbar = 0x7f030000;
            public const int Toolbar = 0x7f030001;
        }

        public partial class Style
        {
            public const int MainTheme = 0x7f040000;
        }
    }
}
