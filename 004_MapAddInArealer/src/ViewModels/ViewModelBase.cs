/*
 * Base class for the view models: it raises PropertyChanged with the given name, copying the
 * handler first so an unsubscribe between the null check and the call cannot leave it null.
 */
using System.ComponentModel;
using Map.AddIn.Arealer.Commands;

namespace Map.AddIn.Arealer.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged( string propertyName)
        {
            var ev = PropertyChanged;
            if (ev != null)
                ev(this, new PropertyChangedEventArgs(propertyName));
        }

    }


}
