using System.Threading;

namespace Melvolin.Utils.Threading
{
    /// <summary>
    /// Named data slots kept per thread: each thread reads back only what it stored itself.
    /// </summary>
    public static class ThreadingContext
    {
        public static object GetData(string key)
        {
            return Thread.GetData(Thread.GetNamedDataSlot(key));
        }

        public static void SetData(string key, object value)
        {
            Thread.SetData(Thread.GetNamedDataSlot(key), value);
        }
    }
}
