/*
 * Runs the app on PhoneStandIn.Device with scripted input lines and compares the text screens it
 * prints with expected screens built by Screen and Game. Play feeds the lines through a
 * StringReader, so once they run out the device closes the app and the last screen ends with the
 * closing line. Run resets the device's static state first, so each test starts with a new app.
 */
using System;
using System.IO;
using System.Linq;
using PhoneStandIn;
using Xunit;

namespace SpeedUp.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, each starting the app on the device as example/ does. The
    /// device is one phone, so these run one after another (one class, one collection).
    /// </summary>
    public class JobTests
    {
        private static readonly string Closed = "The app has closed." + Environment.NewLine;

        private static readonly string Menu = Screen("ApplicationTitle: SPEED-UP|PageTitle: new game|P1Name: [Player 1]|P2Name: [Player 2]|MaxPoints: [10]|StartGame: <Start Game>");

        /// <summary>Plays the device lines and returns the screens that the device printed, in order.</summary>
        private static string[] Play(params string[] lines)
        {
            var output = new StringWriter();
            Device.Run(() => new App(), "/MainPage.xaml", new StringReader(string.Join("\n", lines)), output);
            // Every printed screen begins with this separator, so splitting on it leaves whatever
            // came before the first screen at index 0; screens are counted from 1, or from the end
            // with ^1.
            return output.ToString().Split("----" + Environment.NewLine);
        }

        private static string Screen(string lines)
        {
            // '|' stands for a line break: Screen("A|B") gives A, newline, B, newline, which
            // matches the one line the device appends for each element.
            return lines.Replace("|", Environment.NewLine) + Environment.NewLine;
        }

        private static string Game(string p1, int p1Score, string p2, int p2Score, string colour)
        {
            return Screen($"P1Button: <{p1}> {colour}|P1Score: {p1Score}|ToMainMenuButton: <Main Menu>|P2Score: {p2Score}|P2Button: <{p2}> {colour}");
        }

        [Fact]
        public void StartShowsTheMenu()
        {
            Assert.Equal(Menu + Closed, Play().Last());
        }

        [Theory]
        [InlineData("type P1Name Ann & Co|type P2Name Bob=1|type MaxPoints 3|tap StartGame", "Ann & Co", "Bob=1")]
        [InlineData("tap P1Name|tap P2Name|tap StartGame", "Player 1", "Player 2")]
        public void NewGameOpensTheGameWithTheNames(string lines, string p1, string p2)
        {
            Assert.Equal(Game(p1, 0, p2, 0, "Black") + Closed, Play(lines.Split('|')).Last());
        }

        [Fact]
        public void NewGameWithATargetThatIsNotANumberStaysOnTheMenu()
        {
            Assert.Equal(Menu.Replace("[10]", "[Only digits here!]") + Closed, Play("type MaxPoints abc", "tap StartGame").Last());
        }

        [Fact]
        public void ARoundLightsBothButtonsAndTheFirstTapScores()
        {
            // wait 4100 keeps the device running its loop and timers for 4.1 seconds without
            // reading input; any screen that changes meanwhile is printed too.
            string[] screens = Play("tap StartGame", "wait 4100", "tap P2Button");

            Assert.Equal(Game("Player 1", 0, "Player 2", 0, "Cyan"), screens[^2]);
            Assert.Equal(Game("Player 1", 0, "Player 2", 1, "Black") + Closed, screens[^1]);
        }

        [Fact]
        public void AnEarlyTapTakesAPointOffButNeverBelowZero()
        {
            string[] screens = Play("tap StartGame", "tap P1Button", "wait 4100", "tap P1Button", "tap P1Button");

            Assert.Equal(Game("Player 1", 0, "Player 2", 0, "Black"), screens[3]);
            Assert.Equal(Game("Player 1", 1, "Player 2", 0, "Black"), screens[^2]);
            Assert.Equal(Game("Player 1", 0, "Player 2", 0, "Black") + Closed, screens[^1]);
        }

        [Theory]
        [InlineData(2, "P2Button", "You Lose!", 0, "You Win!", 2)]
        [InlineData(1, "P1Button", "You Win!", 1, "You Lose!", 0)]
        public void TheTargetWinsAndStopsTheGame(int target, string winner, string p1, int p1Score, string p2, int p2Score)
        {
            // With target 2 and P2Button this gives: type MaxPoints 2, tap StartGame, then wait
            // 4100 and tap P2Button twice over, then one extra round whose taps must leave the
            // final screen unchanged.
            var lines = new[] { "type MaxPoints " + target, "tap StartGame" }
                .Concat(Enumerable.Repeat(new[] { "wait 4100", "tap " + winner }, target).SelectMany(round => round))
                .Concat(new[] { "wait 4100", "tap P1Button", "tap P2Button" });

            Assert.Equal(Game(p1, p1Score, p2, p2Score, "Black") + Closed, Play(lines.ToArray()).Last());
        }

        [Theory]
        [InlineData("tap ToMainMenuButton")]
        [InlineData("back")]
        public void LeavingReturnsToTheMenuAndBackThereCloses(string leave)
        {
            // The second back closes the app at once, so no screen follows it and the last tap
            // StartGame is never read; ^4 to ^1 are the screens after the scoring tap, after
            // leaving, after the new game and after the first back.
            string[] screens = Play("tap StartGame", "wait 4100", "tap P1Button", leave, "tap StartGame", "back", "back", "tap StartGame");

            Assert.Equal(Game("Player 1", 1, "Player 2", 0, "Black"), screens[^4]);
            Assert.Equal(Menu, screens[^3]);
            Assert.Equal(Game("Player 1", 0, "Player 2", 0, "Black"), screens[^2]);
            Assert.Equal(Menu + Closed, screens[^1]);
        }
    }
}
