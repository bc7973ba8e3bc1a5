// Stands for the file that the phone's markup compiler generates from Game.xaml at build time.
namespace SpeedUp
{
    public partial class Page1 : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.Button P1Button;
        internal System.Windows.Controls.TextBlock P1Score;
        internal System.Windows.Controls.Button ToMainMenuButton;
        internal System.Windows.Controls.TextBlock P2Score;
        internal System.Windows.Controls.Button P2Button;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SpeedUp;component/Game.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.P1Button = ((System.Windows.Controls.Button)(this.FindName("P1Button")));
            this.P1Score = ((System.Windows.Controls.TextBlock)(this.FindName("P1Score")));
            this.ToMainMenuButton = ((System.Windows.Controls.Button)(this.FindName("ToMainMenuButton")));
            this.P2Score = ((System.Windows.Controls.TextBlock)(this.FindName("P2Score")));
            this.P2Button = ((System.Windows.Controls.Button)(this.FindName("P2Button")));
        }
    }
}
