/*
 * Raises PropertyChanged by property name so WPF bindings refresh.
 */
using System.ComponentModel;

namespace Map.AddIn.KoteTransformation.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // A local copy keeps the handler from turning null between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
