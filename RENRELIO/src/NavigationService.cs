/*
 * Wraps a WPF Frame so callers can go back, go forward, or navigate to a freshly created page
 * chosen by type or by simple type name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using RENRELIO.Business;
namespace RENRELIO
{
    public class NavigationService : INavigationService
    {
        private readonly Frame frame;
        public NavigationService(Frame frame)
        {
            this.frame = frame;
        }
        public void GoBack()
        {
            frame.GoBack();
        }
        public void GoForward()
        {
            frame.GoForward();
        }
        public bool Navigate(string page)
        {
            // Matches only the simple Name across all types in this assembly, ignoring namespaces.
            // SingleOrDefault gives null when none match but throws when two share the name. The
            // type needs a public parameterless constructor.
            var type = Assembly.GetExecutingAssembly().GetTypes().SingleOrDefault(a => a.Name.Equals(page));
            if (type == null) return false;
            var instance = Activator.CreateInstance(type);
            return frame.Navigate(instance);
        }
        public bool Navigate<T>(object parameter = null)
        {
            var type = typeof(T);
            return Navigate(type, parameter);
        }
        public bool Navigate(Type source, object parameter = null)
        {
            var instance = Activator.CreateInstance(source);
            return frame.Navigate(instance, parameter);
        }
    }
}
