/*
 * Declares page navigation through history, by page name, or by type with an optional parameter.
 */
using System;

namespace RENRELIO
{

    // 페이지 탐색을 위한 인터페이스
    public interface INavigationService
    {
        void GoForward();
        void GoBack();
        bool Navigate(string page);
        bool Navigate<T>(object parameter = null);
        bool Navigate(Type source, object parameter = null);
    }
}
