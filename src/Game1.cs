using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace _3D_Pong
{
    /// <summary>
    /// The game: joins the menu, the level and the ad banner.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public static Menu menu;
        public static Level level;
        public static AdBanner adManager;

        /// <summary>
        /// Final scores of the solo games, best first, at most 10.
        /// </summary>
        public static List<int> HighScores = new List<int>();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;

            // 30 frames a second, as on the phone.
            TargetElapsedTime = TimeSpan.FromTicks(333333);

            menu = new Menu(this);
            level = new Level(this);
            adManager = new AdBanner(this);
            adManager.Visible = Guide.IsTrialMode;
            Components.Add(adManager);
        }

        /// <summary>
        /// Loads the menu's fonts and the level's sprites.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            menu.Initialize(Content, this);
            level.Initialize();
        }

        /// <summary>
        /// Reads the touch screen once a frame and hands it on.
        /// </summary>
        /// <param name="gameTime"> Provides a snapshot of timing values. </param>
        protected override void Update(GameTime gameTime)
        {
            Update(gameTime, TouchPanel.GetState());
        }

        /// <summary>
        /// One frame: the level first, so that the Back press that pauses it reaches the menu in the
        /// same frame.
        /// </summary>
        /// <param name="gameTime"> Provides a snapshot of timing values. </param>
        /// <param name="tc"> The touches of this frame. </param>
        internal void Update(GameTime gameTime, TouchCollection tc)
        {
            if (level.Enabled)
                level.Update(gameTime, tc);
            if (menu.Enabled)
                menu.Update(gameTime, tc);
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the level behind the ad banner and the menu.
        /// </summary>
        /// <param name="gameTime"> Provides a snapshot of timing values. </param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            if (level.Enabled || Level.ball.Visible)
            {
                spriteBatch.Begin();
                level.Draw(spriteBatch);
                spriteBatch.End();
            }
            base.Draw(gameTime);
            if (menu.Enabled)
            {
                spriteBatch.Begin();
                menu.Draw(spriteBatch);
                spriteBatch.End();
            }
        }
    }
}
