// Stands for the file that the phone's markup compiler generates from App.xaml at build time.
namespace SpeedUp
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SpeedUp;component/App.xaml", System.UriKind.Relative));
        }
    }
}
