using System.Windows;

namespace Map.AddIn.KoteTransformation.Views
{
    /// <summary>
    /// Interaction logic for ExpressionDark.xaml
    /// </summary>
    public partial class ExpressionDark : ResourceDictionary
    {
        /// <summary>
        /// Holds no resources; only the class is declared here.
        /// </summary>
        public ExpressionDark()
        {
        }
    }
}
