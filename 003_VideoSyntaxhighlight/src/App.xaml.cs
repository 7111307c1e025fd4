using System.Windows;

namespace Video_Syntaxhighlight
{
    // Interaction logic for App.xaml
    public partial class App : Application
    {
    }
}
