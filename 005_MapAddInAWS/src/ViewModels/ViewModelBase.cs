/*
 * Base for view models: subclasses call OnPropertyChanged with a property's name after changing
 * it, so WPF bindings read the value again.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Map.AddIn.AWS.ViewModels
{
    /// <summary>
    /// Viewmodelbase som håndterer event ændring af egenskaber.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
