using System;

namespace RENRELIO.Business
{
    /// <summary>
    /// Singleton pattern for Lazy Load
    /// </summary>
    public class LazyInstance<T>
    {
        // Lazy load our underlying Main Instance
        private static Lazy<T> _lazyInstance =
            new Lazy<T>(() => Activator.CreateInstance<T>());

        /// <summary>
        /// Public component to retrieve our Singleton Instance for our Object of type T.
        /// </summary>
        public static T Instance
        {
            get
            {
                T val;

                try
                {
                    //If the Instance is NULL - This will cause an Exception
                    val = _lazyInstance.Value;

                    //Convert the Object to a String 
                    val.ToString();

                    val = _lazyInstance.Value;
                }
                catch (Exception)
                {
                    //Hmm, NULL Exception - Instantiate the Value Object
                    val = _lazyInstance.Value;
                }

                return val;
            }
        }
    }
}
