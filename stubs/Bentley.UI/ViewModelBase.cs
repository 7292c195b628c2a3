// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): the base of its view models.
using System.ComponentModel;

namespace Bentley.UI.Mvvm
{
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
