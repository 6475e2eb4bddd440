/*
 * WPF page bound to its view model. Its buttons pass their numeric Tag to the library view
 * navigation.
 */
using System.Windows;
using System.Windows.Controls;
using Calretec.UI.GeoMap;
using Calretec.BusinessLogic;
using Calretec.ViewModel;

namespace Calretec.UI.GeoMap
{
    /// <summary>
    /// PlacesInfoWpf.xaml 的交互逻辑
    /// </summary>
    public partial class PlacesInfoWpf : Page
    {
        internal PlacesInfoWpfViewModel ViewModel { get; } = new PlacesInfoWpfViewModel();

        public PlacesInfoWpf()
        {
            InitializeComponent();
            DataContext = ViewModel;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The Tag must hold integer text, such as "2", which becomes the second argument.
            // Otherwise int.Parse throws.
            var name = (sender as Button)?.Tag.ToString();
            ActionCenter.Instance.NavigateToLibraryView(
                null, 
                int.Parse(name));
        }
    }
}
