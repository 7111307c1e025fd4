using System.Windows;

namespace IDW
{
    // Interaction logic for App.xaml
    public partial class App : Application
    {
    }
}
