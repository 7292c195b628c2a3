using System.AddIn.Hosting;
using System.ComponentModel;

namespace Map.Host.Connect.Common.Models
{
    /// <summary>
    /// An add-in found in the pipeline. Checking it loads the add-in; unchecking unloads it.
    /// </summary>
    public class AddInItem : INotifyPropertyChanged
    {
        private bool? isChecked = false;

        public AddInItem(AddInToken token)
        {
            Token = token;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public AddInToken Token { get; }

        /// <summary>
        /// The name the add-in gives itself in its [AddIn] attribute.
        /// </summary>
        public string Name
        {
            get { return Token.Name; }
        }

        public bool? Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Checked"));
                }
            }
        }

        /// <summary>
        /// The add-in while it is loaded.
        /// </summary>
        public IAddIn AddIn { get; set; }

        /// <summary>
        /// The docked panel that shows the add-in's view while it is loaded.
        /// </summary>
        public object Panel { get; set; }
    }
}
