/*
 * Gives typed and untyped access to the current request's session state. Get returns the type's
 * default when there is no session or the stored value is not a T, while the other members index
 * the session directly.
 */
using System.Web;
using JalvaTec.eForms.VO.Job;

namespace eMonitor.Helpers
{
    public class SessionHelper
    {
        public static T Get<T>(string key)
        {
            if (HttpContext.Current.Session == null)
                return default(T);

            var item = HttpContext.Current.Session[key];

            if (item is T)
            {
                return (T)item;
            }
            else
                return default(T);
        }

        public static void Set<T>(string key, T item)
        {
            HttpContext.Current.Session[key] = item;
        }

        public static void SetSession(string sessionKey, object obj)
        {
            HttpContext.Current.Session[sessionKey] = obj;
        }

        public static object GetSession(string sessionKey)
        {
            return HttpContext.Current.Session[sessionKey];
        }
    }
}
