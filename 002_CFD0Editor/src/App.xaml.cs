using System.Windows;

namespace CFD0_Editor
{
    // Opens Window1 (App.xaml), which opens a *.cfd0 project given on the command line once it has loaded
    public partial class App : Application
    {
    }
}
