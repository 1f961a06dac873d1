/*
 * The root of every view model interface here; it adds only INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IBaseViewModel : INotifyPropertyChanged
    {
    }
}
