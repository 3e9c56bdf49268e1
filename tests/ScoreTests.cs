/*
 * Each test checks scoring, levels and game endings by calling Score directly or by letting a
 * missed ball play out, then reads the menu state, high-score table and counters. The tests share
 * static game state in the "Game" collection and begin each round with StartGame.
 */
extern alias game;
using System.Linq;
using game::_3D_Pong;
using Microsoft.Xna.Framework;
using Xunit;

namespace Pong3D.Tests
{
    /// <summary>
    /// Points, levels and the ends of both games through Score, with Ball, Player and Menu as Game1
    /// joins them.
    /// </summary>
    [Collection("Game")]
    public class ScoreTests
    {
        readonly GameFixture pong;

        public ScoreTests(GameFixture fixture)
        {
            pong = fixture;
        }

        [Fact]
        public void EveryFewHitsTheLevelGoesUpAndTheBallFliesFasterInANewColour()
        {
            pong.StartGame(false);
            pong.Touch(700, 400);
            // One frame from depth 0.8 with direction (1,0) measures the level-1 step sizes: depth
            // lost per frame and sideways distance moved.
            GameFixture.PlaceBall(Vector2.Zero, 0.8f, false, new Vector2(1, 0));
            pong.Frame();
            float depthStep = 0.8f - Level.ball.ScaleX, sideStep = Level.ball.distanceFromCenter.X;

            // Hit(false) adds nothing to the score.
            Score.Hit(false);
            Assert.Equal(0, Score.PlayerScore);
            // HITS_PER_LEVEL minus one hits keep the multiplier at 1. The next hit raises it to 2,
            // so all of those hits were worth 10 each, and the hit after is worth 20.
            for (int i = 1; i < Score.HITS_PER_LEVEL; i++)
                Score.Hit(true);
            Assert.Equal(1, Score.Multiplier);
            Score.Hit(true);
            Assert.Equal(2, Score.Multiplier);
            Assert.Equal(2, Score.HighestLevel);
            Assert.Equal(10 * Score.HITS_PER_LEVEL, Score.PlayerScore);
            Score.Hit(true);
            Assert.Equal(10 * Score.HITS_PER_LEVEL + 20, Score.PlayerScore);

            GameFixture.PlaceBall(Vector2.Zero, 0.8f, false, new Vector2(1, 0));
            pong.Frame();
            // At level 2 the depth step doubles and the sideways step scales by 200/150. The ball
            // also takes the second colour.
            Assert.Equal(2 * depthStep, 0.8f - Level.ball.ScaleX, 4);
            Assert.Equal(sideStep * 200 / 150, Level.ball.distanceFromCenter.X, 3);
            Assert.Equal(Level.colors[1], Level.ball.color);
        }

        [Fact]
        public void AMissEndsTheSoloGameWithItsFinalScoreAmongTheTenBest()
        {
            pong.StartGame(false);
            pong.Touch(700, 400);
            // The table is reset to ten descending scores so the insertion point is predictable.
            Game1.HighScores.Clear();
            Game1.HighScores.AddRange(new[] { 100, 90, 80, 70, 60, 50, 40, 30, 20, 10 });
            // HITS_PER_LEVEL + 1 hits leave the score at 10 × HITS_PER_LEVEL + 20, with the
            // multiplier at 2.
            for (int i = 0; i <= Score.HITS_PER_LEVEL; i++)
                Score.Hit(true);

            GameFixture.PlacePaddle(0, 0);
            GameFixture.PlaceBall(Vector2.Zero, 0.995f, true, Vector2.Zero);
            pong.Frame();
            Assert.Equal(Menu.state.HighScore, Game1.menu.currentState);
            Assert.True(Game1.menu.Enabled);
            Assert.False(Game1.level.Enabled);
            Assert.True(Game1.adManager.Visible);
            // The final score is the score times the multiplier. The expected table shows 140,
            // which gives 2 × (50 + 20) with HITS_PER_LEVEL at 5. It goes in at the top, and the
            // lowest entry, 10, drops out to keep ten.
            Assert.Equal(2 * (10 * Score.HITS_PER_LEVEL + 20), Score.FinalScore);
            Assert.Equal(new[] { 140, 100, 90, 80, 70, 60, 50, 40, 30, 20 }, Game1.HighScores);

            // Back from the high-score screen returns to the main menu. A new StartGame resets the
            // score, multiplier and highest level.
            pong.Back();
            Assert.Equal(Menu.state.Main, Game1.menu.currentState);
            pong.StartGame(false);
            Assert.Equal(0, Score.PlayerScore);
            Assert.Equal(1, Score.Multiplier);
            Assert.Equal(1, Score.HighestLevel);
        }

        [Fact]
        public void TheFirstToFivePointsWinsAgainstTheComputer()
        {
            // Both outcomes run in turn: leftout true credits player 1, and false credits player
            // 2.
            foreach (bool computerMisses in new[] { true, false })
            {
                pong.StartGame(true);
                Assert.Equal(0, Score.Player1Score + Score.Player2Score);
                Level.leftout = computerMisses;
                // WINNING_POINTS minus one misses leave the level running. The final miss ends the
                // game on that player's winner screen with the ad shown.
                for (int i = 1; i < Score.WINNING_POINTS; i++)
                    Score.Miss();
                Assert.True(Game1.level.Enabled);
                Assert.False(Game1.adManager.Visible);

                Score.Miss();
                Assert.Equal(computerMisses ? Menu.state.P1Winner : Menu.state.P2Winner, Game1.menu.currentState);
                Assert.Equal(Score.WINNING_POINTS, computerMisses ? Score.Player1Score : Score.Player2Score);
                Assert.True(Game1.menu.Enabled);
                Assert.False(Game1.level.Enabled);
                Assert.True(Game1.adManager.Visible);

                pong.Back();
                Assert.Equal(Menu.state.Main, Game1.menu.currentState);
            }
        }
    }
}
