using MatBlazor;
using Microsoft.AspNetCore.Components;

namespace DizzyApp.Components.Shared
{
    /// <summary>
    /// Shared helpers of the pages and components: number words, themes and file paths.
    /// </summary>
    public class BaseComponent : ComponentBase
    {
        private static readonly string[] NumberWords =
            { "ett", "två", "tre", "fyra", "fem", "sex", "sju", "åtta", "nio", "tio" };

        protected MatTheme GreenSecondary { get; } = new() { Primary = "#2e7d32", Secondary = "#43a047" };
        protected MatTheme DefaultFabTheme { get; } = new() { Primary = "#00695c", Secondary = "#e0e0e0" };

        /// <summary>
        /// The Swedish word for 1 to 10, capitalised when asked; other numbers as digits.
        /// </summary>
        public string Number2String(int number, bool capitalize)
        {
            if (number < 1 || number > NumberWords.Length) return number.ToString();
            var word = NumberWords[number - 1];
            return capitalize ? char.ToUpper(word[0]) + word[1..] : word;
        }

        /// <summary>
        /// The URL of a static file of this component library.
        /// </summary>
        public string GetComponentFilePath(string path) => "_content/DizzyApp.Components/" + path;
    }
}
