// Stand-in for MatBlazor (not served by NuGet here): theme colours, icon names and the toaster.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace MatBlazor
{
    public class MatTheme
    {
        public string Primary { get; set; }
        public string Secondary { get; set; }
    }

    /// <summary>
    /// The icons used, as the characters that show them.
    /// </summary>
    public static class MatIconNames
    {
        /// <summary>
        /// This stub gives a single glyph, such as a check mark; MatBlazor's own constants are
        /// Material icon ligature names, so page text that shows an icon differs here.
        /// </summary>
        public const string Check = "✓";
        public const string Refresh = "↻";
    }

    public enum MatToastType
    {
        Primary,
        Success
    }

    public class MatToastOptions
    {
        public bool RequireInteraction { get; set; }
        public Func<MatToast, Task> Onclick { get; set; }
    }

    public class MatToast
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public MatToastType Type { get; set; }
        public MatToastOptions Options { get; } = new();
    }

    public interface IMatToaster
    {
        MatToast Add(string message, MatToastType type, string title = null, string icon = null,
            Action<MatToastOptions> configure = null);
    }

    /// <summary>
    /// Holds the toasts that MatToastContainer shows; one that needs no interaction goes after five
    /// seconds.
    /// </summary>
    public class MatToaster : IMatToaster
    {
        public List<MatToast> Toasts { get; } = new();
        public event Action OnChange;

        public MatToast Add(string message, MatToastType type, string title = null, string icon = null,
            Action<MatToastOptions> configure = null)
        {
            var toast = new MatToast { Message = message, Type = type, Title = title, Icon = icon };
            configure?.Invoke(toast.Options);
            Toasts.Add(toast);
            OnChange?.Invoke();
            if (!toast.Options.RequireInteraction)
                _ = Task.Delay(5000).ContinueWith(_ => Remove(toast));
            return toast;
        }

        public void Remove(MatToast toast)
        {
            if (Toasts.Remove(toast))
                OnChange?.Invoke();
        }
    }

    public static class MatToasterServiceCollectionExtensions
    {
        public static IServiceCollection AddMatToaster(this IServiceCollection services) =>
            services.AddScoped<IMatToaster, MatToaster>();
    }
}
