// Stands for the file that the phone's markup compiler generates from MainPage.xaml at build time.
namespace SpeedUp
{
    public partial class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.StackPanel TitlePanel;
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        internal System.Windows.Controls.TextBlock PageTitle;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.TextBox P1Name;
        internal System.Windows.Controls.TextBox P2Name;
        internal System.Windows.Controls.TextBox MaxPoints;
        internal System.Windows.Controls.Button StartGame;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SpeedUp;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.P1Name = ((System.Windows.Controls.TextBox)(this.FindName("P1Name")));
            this.P2Name = ((System.Windows.Controls.TextBox)(this.FindName("P2Name")));
            this.MaxPoints = ((System.Windows.Controls.TextBox)(this.FindName("MaxPoints")));
            this.StartGame = ((System.Windows.Controls.Button)(this.FindName("StartGame")));
        }
    }
}
