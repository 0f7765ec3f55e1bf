/*
 * Typed session access that returns the type's default, or does nothing, when there is no current
 * request or session.
 */
using System.Web;

namespace JalvaTec.eForms.eColdWeb.Helpers
{
    public class SessionHelper
    {
        public static T Get<T>(string key)
        {
            if (HttpContext.Current == null || HttpContext.Current.Session == null) return default(T);

            var item = HttpContext.Current.Session[key];

            // A stored value of another type, or null, also yields default(T).
            if (item is T)
            {
                return (T)item;
            }

            return default(T);
        }

        public static void Set<T>(string key, T item)
        {
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
            {
                HttpContext.Current.Session[key] = item;
            }
        }
    }
}
