using System.Windows;

namespace Ableitungen
{
    // Interaction logic for App.xaml
    public partial class App : Application
    {
    }
}
