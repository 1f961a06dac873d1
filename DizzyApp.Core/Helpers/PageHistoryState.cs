using System.Collections.Generic;
using DizzyApp.Core.Helpers.Interfaces;

namespace DizzyApp.Core.Helpers
{
    /// <summary>
    /// The URIs visited in this session, in order; a reload of the same page is not added twice.
    /// </summary>
    public class PageHistoryState : IPageHistoryState
    {
        private readonly List<string> _previousPages = new();

        public void AddPage(string pageName)
        {
            if (_previousPages.Count == 0 || _previousPages[^1] != pageName)
                _previousPages.Add(pageName);
        }

        /// <summary>
        /// The page before the current (last) one.
        /// </summary>
        public string GetGoBackPage() => CanGoBack() ? _previousPages[^2] : null;

        public bool CanGoBack() => _previousPages.Count > 1;
    }
}
