using System.Collections.Generic;

namespace Melvolin.Utils.Threading
{
    /// <summary>
    /// Named data slots kept per thread: each thread reads back only what it stored itself.
    /// </summary>
    public static class ThreadingContext
    {
        [System.ThreadStatic]
        private static Dictionary<string, object> slots;

        public static object GetData(string key)
        {
            object value = null;
            if (slots != null)
                slots.TryGetValue(key, out value);
            return value;
        }

        public static void SetData(string key, object value)
        {
            if (slots == null)
                slots = new Dictionary<string, object>();
            slots[key] = value;
        }
    }
}
