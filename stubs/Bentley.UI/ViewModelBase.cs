// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): the base of its view models.
namespace Bentley.UI.Mvvm
{
	public abstract class ViewModelBase
	{
	}
}
