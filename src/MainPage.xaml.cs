/*
 * Collects two player names and a target score, fills in a default name for any empty name field,
 * and navigates to the game page with all three in the query string once the target parses as a
 * positive whole number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace SpeedUp
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }

        private void StartGame_Click(object sender, RoutedEventArgs e)
        {

            string txt = MaxPoints.Text.Trim();
            int x;
            // Only a target above zero can be reached by scores that start at 0.
            bool avail = Int32.TryParse(txt, out x) && x > 0;

            if (P1Name.Text == string.Empty)
                P1Name.Text= "Player 1";

            if (P2Name.Text == string.Empty)
                P2Name.Text = "Player 2";

            if (avail)
            {
                // Names are escaped so a space or an ampersand in a name cannot break the query,
                // while the target is sent as typed once the check has passed.
                NavigationService.Navigate(new Uri("/Game.xaml?par1=" + Uri.EscapeDataString(P1Name.Text) + "&par2=" + Uri.EscapeDataString(P2Name.Text) +"&par3=" + MaxPoints.Text, UriKind.Relative));
            }
            else
            {
                // Any failed input, such as "abc" or "0", is replaced with this message and no
                // navigation happens.
                MaxPoints.Text = "Only digits here!";
            }
        }

        private void P1Name_GotFocus(object sender, RoutedEventArgs e)
        {
            P1Name.Text = string.Empty;
        }

        private void P2Name_GotFocus(object sender, RoutedEventArgs e)
        {
            P2Name.Text = string.Empty;
        }

        private void MaxPoints_GotFocus(object sender, RoutedEventArgs e)
        {
            MaxPoints.Text = string.Empty;
        }
    }
}
