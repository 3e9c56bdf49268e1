extern alias game;
using System;
using game::_3D_Pong;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;
using Phone = game::Microsoft.Xna.Framework.Input.GamePad;

namespace Pong3D.Tests
{
    /// <summary>
    /// One real Game1 for all the tests (under Xvfb), run frame by frame with the touches and the
    /// Back presses that a test hands it.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly Game1 Game = new Game1();
        public readonly Menu.state FirstState;
        public readonly bool FirstAdsVisible, FirstLevelEnabled;
        static readonly TimeSpan FrameTime = TimeSpan.FromTicks(333333);
        TimeSpan total = TimeSpan.Zero;

        public GameFixture()
        {
            Game.RunOneFrame();
            FirstState = Game1.menu.currentState;
            FirstAdsVisible = Game1.adManager.Visible;
            FirstLevelEnabled = Game1.level.Enabled;
        }

        public void Frame(bool back = false, params TouchLocation[] touches)
        {
            Phone.BackPressed = back;
            total += FrameTime;
            Game.Update(new GameTime(total, FrameTime), new TouchCollection(touches));
            Phone.BackPressed = false;
        }

        public void Back() => Frame(true);

        public void Touch(float x, float y) => Frame(false, new TouchLocation(0, TouchLocationState.Pressed, new Vector2(x, y)));

        /// <summary>
        /// A finger down for one frame, then lifted.
        /// </summary>
        public void Tap(float x, float y)
        {
            Touch(x, y);
            Frame();
        }

        /// <summary>
        /// Leaves any game for the menu in this state.
        /// </summary>
        public static void ShowMenu(Menu.state state)
        {
            Game1.level.Enabled = false;
            Game1.menu.Enabled = true;
            Game1.menu.currentState = state;
        }

        /// <summary>
        /// From the main menu, a new game: solo (upper half) or against the computer (lower half), with
        /// the ball spawned and waiting.
        /// </summary>
        public void StartGame(bool vs)
        {
            ShowMenu(Menu.state.Main);
            Tap(400, vs ? 400 : 100);
            Frame();
        }

        /// <summary>
        /// Puts the ball in flight at an offset from the centre and a depth, as its last update left it.
        /// </summary>
        public static void PlaceBall(Vector2 distanceFromCenter, float scale, bool forward, Vector2 direction)
        {
            Ball ball = Level.ball;
            ball.distanceFromCenter = distanceFromCenter;
            ball.Position = new Vector2(400, 240) + distanceFromCenter * scale;
            ball.ScaleX = scale;
            ball.ScaleY = scale;
            ball.forward = forward;
            ball.mDirection = direction;
            ball.active = true;
            ball.Border.Position = new Vector2(400 - 400 * scale, 240 - 240 * scale);
            ball.Border.ScaleX = scale;
            ball.Border.ScaleY = scale;
        }

        public static void PlacePaddle(float x, float y)
        {
            Level.bat1.Position = new Vector2(x, y);
            Level.bat1.BoundingBox.X = (int)x;
            Level.bat1.BoundingBox.Y = (int)y;
        }

        public void Dispose() => Game.Dispose();
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
