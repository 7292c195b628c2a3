using System.ComponentModel;

namespace Map.AddIn.LodsEjerListe.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The add-in, through which the view models reach the host and the WFS layer.
        /// </summary>
        public AddIn AddIn
        {
            get { return AddIn.Instance; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
