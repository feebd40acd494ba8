/*
 * Creates the instance lazily on first access to Instance and runs InitSingleton once on it; later
 * accesses return the same object.
 */
namespace HotFix
{
    public abstract class HotFixSingleton<T> 
                where T : HotFixSingleton<T> , new()
    {
        private static T m_aInstance;

		public static T Instance
		{
			get
			{
                if (m_aInstance == null)
                {
                    m_aInstance = new T();
                    m_aInstance.InitSingleton();
                }
				return m_aInstance;
			}
		}

        protected virtual void InitSingleton()
        {

        }
    }
}
