/*
 * Lazily creates and caches a single instance per type T, locking on T's Type object while
 * creating it.
 */
namespace Braradex.Silverlight.ContentManager
{
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T GetInstance()
        {
            lock (typeof(T))
            {
                if (instance == null)
                {
                    instance = new T();
                }

                return instance;
            }
        }
    }

}
