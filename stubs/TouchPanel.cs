// Stand-in for the phone's touch screen and its hardware Back key, on a desktop: the left mouse
// button held down is one touch at the pointer, and Escape is Back. Declared internal in MonoGame's
// own namespaces so that the game's files reach these in place of MonoGame's (warning CS0436).
namespace Microsoft.Xna.Framework.Input.Touch
{
    /// <summary>
    /// The touch screen, read once at the top of each frame.
    /// </summary>
    internal static class TouchPanel
    {
        static bool escapeWasDown = false;
        static bool pressOnBox = false;

        /// <summary>
        /// The touches of this frame; also takes this frame's Back press from the keyboard.
        /// </summary>
        public static TouchCollection GetState()
        {
            bool escapeDown = Keyboard.GetState().IsKeyDown(Keys.Escape);
            GamePad.BackPressed = escapeDown && !escapeWasDown;
            escapeWasDown = escapeDown;

            MouseState mouse = Mouse.GetState();
            // A press that began on a message box does not reach the game, even once the box is closed.
            pressOnBox = mouse.LeftButton == ButtonState.Pressed && (pressOnBox || GamerServices.Guide.IsVisible);
            if (mouse.LeftButton == ButtonState.Released || pressOnBox)
                return new TouchCollection(new TouchLocation[0]);
            return new TouchCollection(new[] { new TouchLocation(0, TouchLocationState.Pressed, new Vector2(mouse.X, mouse.Y)) });
        }
    }
}

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The phone's buttons: Back only.
    /// </summary>
    internal static class GamePad
    {
        /// <summary>
        /// True for the one frame in which Back went down, in every call of that frame.
        /// </summary>
        internal static bool BackPressed = false;

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(),
                new GamePadButtons(BackPressed ? Buttons.Back : 0), new GamePadDPad());
        }
    }
}
