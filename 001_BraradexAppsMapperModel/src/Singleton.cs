/*
 * Lazily builds and returns one shared instance of T per type argument, created under a lock on
 * typeof(T).
 */
namespace Braradex.Apps.Mapper.Model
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
