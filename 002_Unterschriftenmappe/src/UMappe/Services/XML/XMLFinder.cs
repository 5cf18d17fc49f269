/*
 * Picks items out of an untyped sequence by exact runtime type, so instances of subclasses of T
 * are skipped, and a null sequence counts as empty.
 */
using System.Collections.Generic;
using System.Linq;
namespace UMappe.Services.XML
{
    public static class XMLFinder<T>
    {
        public static T GetItemOfTypeFirstOrDefault(IEnumerable<object> items)
        {
            foreach (var item in items ?? new List<object>())
            {
                if (item.GetType() == typeof(T))
                {
                    return (T)item;
                }
            }

            // Reached when nothing matches.
            return default(T);
        }

        public static List<T> GetAllItemsOfType(IEnumerable<object> items)
        {
            // Keeps the input order.
            return (items ?? new List<object>()).Where(item => item.GetType() == typeof(T)).Cast<T>().ToList();
        }
    }
}
