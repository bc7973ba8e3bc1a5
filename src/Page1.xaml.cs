/*
 * Runs a two-player reaction game: after a random wait both buttons turn cyan, and the first
 * player to tap scores a point. A one-millisecond DispatcherTimer started in the constructor
 * measures the time since startTime and lights the buttons once the wait has passed. The click
 * handlers read and reset that shared state, draw a new wait and call updateScore, then
 * checkWinner. Scores live only in the P1Score and P2Score text, and the names and target come
 * from the par1, par2 and par3 query values when the page is navigated to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;


namespace SpeedUp
{
    public partial class Page1 : PhoneApplicationPage
    {
        private String p1_name, p2_name;

        private DateTime startTime;
        private DateTime endTime;
        private TimeSpan span;
        /// <summary>
        /// Wait in milliseconds before the buttons light, and Random.Next(500, 4000) gives a value
        /// from 500 to 3999.
        /// </summary>
        private double timeToNextShot;
        /// <summary>
        /// True only while the buttons are lit, so a tap while this is false counts as too early.
        /// </summary>
        private bool canTouchButtons = false;
        private bool endGame;
        private string whoTouchedFirst;
        private Random rnd;
        private DispatcherTimer newTimer;
        private int maxPoints;

        // Constructor
        public Page1()
        {
            InitializeComponent();
            // The timer starts here, before OnNavigatedTo reads the target, so maxPoints stays 0
            // until then, but it is only compared after a scoring tap.
            gameLogic();
        }

        private void gameLogic()
        {
            endGame = false;
            rnd = new Random();
            timeToNextShot = rnd.Next(500, 4000);
                     
            newTimer = new DispatcherTimer();
            newTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            newTimer.Tick += OnTimerTick;
            newTimer.Start();
            startTime = DateTime.Now;
        }

        private void OnTimerTick(Object sender, EventArgs args)
        {
            endTime = DateTime.Now;
            span = endTime.Subtract(startTime);
            System.Diagnostics.Debug.WriteLine(startTime.Millisecond + " " + endTime.Millisecond + " " + (span.Milliseconds + span.Seconds*1000) +" " + timeToNextShot);
            
            // Only the Seconds and Milliseconds parts are summed, so a span of 2.250 s gives 2250,
            // which lights the buttons if the wait is 2000.
            if ((span.Milliseconds + span.Seconds * 1000) >= timeToNextShot)
            {
                SolidColorBrush brush;
                System.Diagnostics.Debug.WriteLine("LIGHTS ON!");
                // This stays set on every later tick until a tap resets startTime and draws a new
                // wait.
                canTouchButtons = true;
                // The brush taken from P1Button is recoloured and set on both buttons, so they
                // share one brush and change colour together.
                brush = (SolidColorBrush) P1Button.Background;
                brush.Color = Colors.Cyan;
                P1Button.Background = brush;
                P2Button.Background = brush;
            }
        }

        public void updateScore() {
            // The click handlers store which button was tapped first, not the player's name, so
            // two players with the same name are still told apart.
            if (whoTouchedFirst.Equals("P1"))
            {
                int score = Int32.Parse(P1Score.Text);
                score++;
                P1Score.Text = score.ToString();
            }
            else
            {
                int score = Int32.Parse(P2Score.Text);
                score++;
                P2Score.Text = score.ToString();
            }
        }

        public void checkWinner()
        {
            // Scores rise by one per point, so an exact match with the target is always reached,
            // and player 1 is checked first.
            if (Int32.Parse(P1Score.Text) == maxPoints)
            {
                P1Button.Content = "You Win!";
                P2Button.Content = "You Lose!";
                canTouchButtons = false;
                endGame = true;
                // Stopping the timer keeps the buttons from lighting again after the game ends.
                newTimer.Stop();
            }
            else
                if (Int32.Parse(P2Score.Text) == maxPoints)
                {
                    P2Button.Content = "You Win!";
                    P1Button.Content = "You Lose!";
                    canTouchButtons = false;
                    endGame = true;
                    newTimer.Stop();
                }
        }
        
        protected override void OnNavigatedTo(NavigationEventArgs e) {
            base.OnNavigatedTo(e);
            String par3;
            if (NavigationContext.QueryString.TryGetValue("par1", out p1_name))
            {    
            }

            if (NavigationContext.QueryString.TryGetValue("par2", out p2_name))
            {
            }

            if (NavigationContext.QueryString.TryGetValue("par3", out par3))
            {
            }

            // TryGetValue leaves par3 null when it is absent, and Int32.Parse then throws, as it
            // also does for non-numeric text.
            maxPoints = Int32.Parse(par3);

            this.P1Button.Content = p1_name;
            this.P2Button.Content = p2_name;
        }

        // User hit the player1 button
        private void P1Button_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush brush;

            if (canTouchButtons)
            {
                whoTouchedFirst = "P1";
                canTouchButtons = false;
                brush = (SolidColorBrush) P1Button.Background;
                brush.Color = Colors.Black;
                P1Button.Background = brush;
                P2Button.Background = brush;
                updateScore();
                checkWinner();
                // Restarting the clock and drawing a new wait schedules the next round, while the
                // timer keeps running throughout.
                startTime = DateTime.Now;
                timeToNextShot = rnd.Next(500, 4000);
                canTouchButtons = false;
                whoTouchedFirst = null;
            }
            else
            {
                if (!endGame) {
                    // A tap before the lights costs a point but never goes below zero, so 3
                    // becomes 2 and 0 stays 0.
                    int score = Int32.Parse(P1Score.Text);
                    if(score>0)
                        score--;
                    P1Score.Text = score.ToString();
                }
            }
           
            
        }

        // User hit the player2 button
        private void P2Button_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush brush;

            if (canTouchButtons)
            {
                whoTouchedFirst = "P2";
                canTouchButtons = false;
                brush = (SolidColorBrush) P1Button.Background;
                brush.Color = Colors.Black;
                P1Button.Background = brush;
                P2Button.Background = brush;
                updateScore();
                checkWinner();
                startTime = DateTime.Now;
                timeToNextShot = rnd.Next(500, 4000);
                canTouchButtons = false;
                whoTouchedFirst = null;
            }
            else
            {
                if (!endGame) {
                    // This is the same early-tap penalty as for player 1, applied to player 2's
                    // score.
                    int score = Int32.Parse(P2Score.Text);
                    if (score > 0)
                        score--;
                    P2Score.Text = score.ToString();
                }
            }  
        }

        /// <summary>
        /// Turns the buttons black, clears the names and round state and stops the timer before the
        /// page is left.
        /// </summary>
        private void closeGame() {
            SolidColorBrush brush;
            brush = (SolidColorBrush)P1Button.Background;
            brush.Color = Colors.Black;
            P1Button.Background = brush;
            P2Button.Background = brush;
            p1_name = null;
            p2_name = null;
            canTouchButtons = false;
            whoTouchedFirst = null;
            rnd = null;
            newTimer.Stop();
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            this.closeGame();
            // The page goes back itself, so the frame's own back navigation is cancelled.
            e.Cancel = true;
            base.NavigationService.GoBack();
        }

        private void ToMainMenuButton_Click(object sender, RoutedEventArgs e)
        {
            this.closeGame();
            // Leaves the page the same way as the back key does, after closeGame.
            base.NavigationService.GoBack();
        }
    }
}
