// Stand-in for Xamarin.Forms: FindByName<T> (used by generated InitializeComponent methods and code-behind).
namespace Xamarin.Forms
{
    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            object found = element.FindByName(name);
            return found is T typed ? typed : default(T);
        }
    }
}
