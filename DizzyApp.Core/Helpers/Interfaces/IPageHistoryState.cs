/*
 * Page history of a session: pages are added in order, and the page before the current one is
 * given when CanGoBack holds.
 */
namespace DizzyApp.Core.Helpers.Interfaces
{
    public interface IPageHistoryState
    {
        void AddPage(string pageName);
        string GetGoBackPage();
        bool CanGoBack();
    }
}
