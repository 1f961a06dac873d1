/*
 * Provides change notification for view models. Property setters go through SetValue, which stores
 * a new value and raises PropertyChanged with the calling property's name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DizzyApp.Core.Models;
using DizzyApp.ViewModels.Interfaces;

namespace DizzyApp.Client.ViewModels
{
    public abstract class BaseViewModel : IBaseViewModel
    {
        private bool _isBusy;

        public bool IsBusy
        {
            get => _isBusy;
            set => SetValue(ref _isBusy, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Uses EqualityComparer&lt;T&gt;.Default, so for reference types such as List&lt;T&gt; a
        /// notification fires only when a different instance is assigned. Setting an equal value
        /// raises nothing.
        /// </summary>
        public void SetValue<T>(ref T backingFiled, T value, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(backingFiled, value))
            {
                backingFiled = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
