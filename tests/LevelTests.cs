/*
 * Each test drives the running game through the shared GameFixture. It starts a round with
 * StartGame, sets the ball or paddle directly, and then steps frames or sends touches and Back
 * presses. It then checks the static state on Level, Ball, Score and Game1. All tests are in the
 * "Game" xUnit collection, so they never run in parallel while they share that state.
 */
extern alias game;
using game::_3D_Pong;
using Microsoft.Xna.Framework;
using Xunit;

namespace Pong3D.Tests
{
    /// <summary>
    /// The play of both modes through Level, with Ball, Player and Comp as Game1 joins them.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        /// <summary>
        /// One fixture instance is shared by every test in the collection, so game state carries
        /// over from test to test until StartGame begins a new round.
        /// </summary>
        readonly GameFixture pong;

        public LevelTests(GameFixture fixture)
        {
            pong = fixture;
        }

        [Fact]
        public void TheHighScoreBallWaitsForItsServeFliesAwayAndTurnsBackAtTheFarEnd()
        {
            // Passing false picks the solo high-score mode, as the Level.vs check below confirms.
            pong.StartGame(false);
            Assert.False(Level.vs);
            Assert.True(Game1.level.Enabled);
            Assert.False(Game1.menu.Enabled);
            Assert.False(Game1.adManager.Visible);

            // After one frame the ball is shown at full scale but inactive, waiting for the serve.
            pong.Frame();
            Assert.True(Level.ball.Visible);
            Assert.False(Level.ball.active);
            Assert.Equal(1f, Level.ball.ScaleX);

            // The touch serves, and the ball's scale drops below 1 at once as it moves away.
            pong.Touch(700, 400);
            Assert.True(Level.ball.ScaleX < 1f);
            // forward turns true only when the ball reaches the far end, at a scale near 0.32 to
            // 0.33. The ball's scale then grows again on the next frame as it comes back.
            for (int i = 0; i < 200 && !Level.ball.forward; i++)
                pong.Frame();
            Assert.True(Level.ball.forward);
            Assert.InRange(Level.ball.ScaleX, 0.32f, 0.33f);
            float far = Level.ball.ScaleX;
            pong.Frame();
            Assert.True(Level.ball.ScaleX > far);
        }

        [Fact]
        public void TheBallBouncesOffEachSideOfItsBorder()
        {
            pong.StartGame(false);
            // PlaceBall takes an offset from the screen centre. Both positions lie past the border
            // on both axes, so one frame reverses both direction components: (1,1) becomes
            // (-1,-1), and the reverse.
            GameFixture.PlaceBall(new Vector2(380, 230), 0.5f, false, new Vector2(1, 1));
            pong.Frame();
            Assert.Equal(new Vector2(-1, -1), Level.ball.mDirection);

            GameFixture.PlaceBall(new Vector2(-410, -250), 0.5f, false, new Vector2(-1, -1));
            pong.Frame();
            Assert.Equal(new Vector2(1, 1), Level.ball.mDirection);
        }

        [Fact]
        public void ThePaddleDraggedUnderTheBallReturnsIt()
        {
            pong.StartGame(false);
            // PlacePaddle sets bat1.Position directly, and a touch far away at (700,400) leaves
            // the paddle where it was placed.
            GameFixture.PlacePaddle(340, 200);
            pong.Touch(700, 400);
            Assert.Equal(new Vector2(340, 200), Level.bat1.Position);

            // The ball is near the player at scale 0.9, coming forward with no sideways drift.
            GameFixture.PlaceBall(new Vector2(150, 100), 0.9f, true, Vector2.Zero);
            int colour = Level.currentBatColor;
            for (int i = 0; i < 30 && Level.ball.forward; i++)
            {
                // The finger stays on the paddle and pulls it toward the ball.
                Vector2 paddle = Level.bat1.Position + Level.bat1.origin;
                // This estimates the ball's centre as Position plus a 30-pixel half-size scaled by
                // depth. At scale 0.9 that is an offset of 27.
                Vector2 ball = Level.ball.Position + new Vector2(30, 30) * Level.ball.ScaleX;
                Vector2 pull = ball - paddle;
                // The finger leads the paddle centre by at most 30 pixels. If the pull is 50 long,
                // the finger goes 30 along it; if it is under 30, the finger lands on the ball
                // itself.
                Vector2 finger = pull.Length() < 30 ? ball : paddle + Vector2.Normalize(pull) * 30;
                pong.Touch(finger.X, finger.Y);
            }
            Assert.False(Level.ball.forward);
            Assert.True(Level.ball.Visible);
            // In solo play a return at level 1 is worth 10 points. It also moves the bat colour
            // index on by one, wrapping at the end of Level.colors.
            Assert.Equal(10, Score.PlayerScore);
            Assert.Equal((colour + 1) % Level.colors.Length, Level.currentBatColor);
        }

        [Fact]
        public void TheComputerFollowsTheBallSlowlyReturnsTheBallItMeetsAndMissesTheOther()
        {
            pong.StartGame(true);
            Assert.True(Level.vs);
            pong.Touch(700, 400);

            // The computer paddle starts centred. With the ball 100 to the right, one frame moves
            // it only 5 pixels toward the ball.
            Level.bat2.distanceFromCenter = Vector2.Zero;
            GameFixture.PlaceBall(new Vector2(100, 0), 0.8f, false, Vector2.Zero);
            pong.Frame();
            Assert.Equal(new Vector2(5, 0), Level.bat2.distanceFromCenter);

            Level.bat2.distanceFromCenter = Vector2.Zero;
            // Here the centred ball at scale 0.36 is near the far end and meets the centred
            // computer paddle, so within ten frames it is sent back and forward becomes true.
            GameFixture.PlaceBall(Vector2.Zero, 0.36f, false, Vector2.Zero);
            for (int i = 0; i < 10 && !Level.ball.forward; i++)
                pong.Frame();
            Assert.True(Level.ball.forward);
            Assert.True(Level.ball.Visible);

            // Set this far off, the computer paddle cannot reach the centred ball. The ball
            // vanishes, leftout is set, and player 1 gets the point.
            Level.bat2.distanceFromCenter = new Vector2(-300, -300);
            GameFixture.PlaceBall(Vector2.Zero, 0.36f, false, Vector2.Zero);
            for (int i = 0; i < 10 && Level.ball.Visible; i++)
                pong.Frame();
            Assert.True(Level.leftout);
            Assert.Equal(1, Score.Player1Score);
            Assert.Equal(0, Score.Player2Score);
        }

        [Fact]
        public void AfterAMissTheBallWaitsAtTheCentreAndScoresNothingOverThePaddle()
        {
            pong.StartGame(true);
            pong.Touch(700, 400);
            // The paddle sits at screen position (0,0) while the ball is at the screen centre, so
            // the ball at depth 0.995 passes it and player 2 scores.
            GameFixture.PlacePaddle(0, 0);
            GameFixture.PlaceBall(Vector2.Zero, 0.995f, true, Vector2.Zero);
            pong.Frame();
            Assert.False(Level.ball.Visible);
            Assert.False(Level.leftout);
            Assert.Equal(1, Score.Player2Score);

            // After the miss the ball waits at the centre (400,240), inactive and at full scale.
            // Even with the paddle placed here, ten frames add no points and leave the colour
            // unchanged.
            GameFixture.PlacePaddle(340, 200);
            int colour = Level.currentBatColor;
            for (int i = 0; i < 10; i++)
                pong.Frame();
            Assert.True(Level.ball.Visible);
            Assert.False(Level.ball.active);
            Assert.Equal(1f, Level.ball.ScaleX);
            Assert.Equal(new Vector2(400, 240), Level.ball.Position);
            Assert.Equal(0, Score.PlayerScore);
            Assert.Equal(1, Score.Player2Score);
            Assert.Equal(colour, Level.currentBatColor);
        }

        [Fact]
        public void BackPausesThenResumesTheSameBallOrGoesToTheMenu()
        {
            pong.StartGame(false);
            pong.Touch(700, 400);
            pong.Frame();
            Vector2 at = Level.ball.distanceFromCenter;
            float depth = Level.ball.ScaleX;

            // The first Back pauses the game: the level is disabled, the menu shows Pause and the
            // ad appears. A frame while paused does not move the ball.
            pong.Back();
            Assert.False(Game1.level.Enabled);
            Assert.True(Game1.menu.Enabled);
            Assert.Equal(Menu.state.Pause, Game1.menu.currentState);
            Assert.True(Game1.adManager.Visible);
            pong.Frame();
            Assert.Equal(at, Level.ball.distanceFromCenter);

            // A second Back resumes play with the ball at the same depth.
            pong.Back();
            Assert.True(Game1.level.Enabled);
            Assert.False(Game1.menu.Enabled);
            Assert.False(Game1.adManager.Visible);
            Assert.Equal(depth, Level.ball.ScaleX);

            pong.Back();
            // In the pause menu, a tap at (400,100) resumes the level, while a tap at (400,400)
            // goes to the main menu and hides the ball.
            pong.Tap(400, 100);
            Assert.True(Game1.level.Enabled);
            Assert.True(Level.ball.Visible);

            pong.Back();
            pong.Tap(400, 400);
            Assert.False(Game1.level.Enabled);
            Assert.Equal(Menu.state.Main, Game1.menu.currentState);
            Assert.False(Level.ball.Visible);
        }
    }
}
