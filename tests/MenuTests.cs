/*
 * Runs the shared Game1 frame by frame through the fixture to check the start screen, its info box
 * and Back navigation. For the info box, the test taps the screen, finds the real message box
 * window with xwininfo, clicks a button with xdotool, and reads what the mail composer prints to
 * the console. Each test sets its menu state with ShowMenu first, because all tests in the
 * collection share one game.
 */
extern alias game;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using game::_3D_Pong;
using game::Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Pong3D.Tests
{
    /// <summary>
    /// The start screen, its info box and the main menu, as Game1 joins them with Menu.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture pong;

        public MenuTests(GameFixture fixture)
        {
            pong = fixture;
        }

        [Fact]
        public void TheGameOpensOnTheStartScreenWithTheAdBannerInTrialMode()
        {
            // These values were taken after the fixture's first frame, so they hold whichever test
            // runs first.
            Assert.Equal(Menu.state.Start, pong.FirstState);
            Assert.False(pong.FirstLevelEnabled);
            Assert.True(Guide.IsTrialMode);
            Assert.True(pong.FirstAdsVisible);
        }

        [Fact]
        public void TheInfoBoxClosesOnOkAndComposesTheSupportMailOnEmail()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                GameFixture.ShowMenu(Menu.state.Start);
                pong.Tap(400, 20);
                // Index 0 is the left button; OK must close the box without printing any mail.
                PressBoxButton(0);
                Assert.Equal(Menu.state.Start, Game1.menu.currentState);
                Assert.Equal("", output.ToString());

                pong.Tap(400, 20);
                PressBoxButton(1);
                // Guide clears IsVisible before it calls the callback on another thread, so the
                // mail may print a little later; this polls for up to 50 × 100 ms.
                for (int i = 0; i < 50 && !output.ToString().Contains("Subject"); i++)
                    Thread.Sleep(100);
                Assert.Contains("To: support@mail.example", output.ToString());
                Assert.Contains("Subject: ", output.ToString());
                Assert.Equal(Menu.state.Start, Game1.menu.currentState);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void BackLeadsFromTheMainMenuToTheStartScreenAndThenCloses()
        {
            GameFixture.ShowMenu(Menu.state.Start);
            pong.Tap(400, 300);
            Assert.Equal(Menu.state.Main, Game1.menu.currentState);

            pong.Back();
            Assert.Equal(Menu.state.Start, Game1.menu.currentState);
            Assert.False(Exiting());

            // A second Back on the start screen only asks the game to exit, so this reads that
            // request rather than waiting for a close.
            pong.Back();
            Assert.True(Exiting());
        }

        bool Exiting()
        {
            return (bool)typeof(Microsoft.Xna.Framework.Game)
                .GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pong.Game);
        }

        /// <summary>
        /// Clicks the button at this index of the message box on the screen, as a person would.
        /// </summary>
        static void PressBoxButton(int index)
        {
            string line = "";
            // Polls the window tree for up to about 5 s until a window titled "3D Pong" appears.
            for (int i = 0; i < 50 && !line.Contains("\"3D Pong\""); i++)
            {
                Thread.Sleep(100);
                line = Array.Find(Run("xwininfo", "-root -tree").Split('\n'), l => l.Contains("\"3D Pong\"")) ?? "";
            }
            // "0x600002 "3D Pong": ()  233x112+395+218  +395+218": the two buttons stand side by side
            // at the bottom, centred.
            Match box = Regex.Match(line, @"(\d+)x(\d+)\+(\d+)\+(\d+)");
            // Groups 1 to 4 are width, height, left and top. For 233x112+395+218, button 0 is
            // clicked at x = 395 + 116 − 45 = 466 and y = 218 + 112 − 26 = 304; button 1 is
            // clicked at x = 556.
            int[] size = Array.ConvertAll(new[] { 1, 2, 3, 4 }, g => int.Parse(box.Groups[g].Value));
            int x = size[2] + size[0] / 2 + (index == 0 ? -45 : 45), y = size[3] + size[1] - 26;
            Run("xdotool", "mousemove " + x + " " + y + " click 1");
            for (int i = 0; i < 50 && Guide.IsVisible; i++)
                Thread.Sleep(100);
            Assert.False(Guide.IsVisible);
        }

        static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // Reading all of the output before WaitForExit stops a full pipe from stalling the
                // child process.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
