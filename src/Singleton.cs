    /// <summary>
    /// 单例模式，主要是为无继承类单例化
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        /// <summary>
        /// Shared by every access to Instance for the same T.
        /// </summary>
        protected static T _sInstance = null;

        /// <summary>
        /// The first read creates the object with new T(). Every later read returns that same
        /// object.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new T();
                }

                return _sInstance;
            }
        }
    }
