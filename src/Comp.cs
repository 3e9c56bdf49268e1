using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;

namespace _3D_Pong
{
    /// <summary>
    /// Responsible for holding all the information for the computer.
    /// </summary>
    public class Comp : Sprite
    {

        GraphicsDeviceInformation GDI = new GraphicsDeviceInformation();

        private Vector2 center = new Vector2(400, 240);       // center of screen

        #region Fields
        /// <summary>
        /// Asset name of the Sprite's Texture.
        /// </summary>
        private const string PLAYER_ASSETNAME = "Paddle";           //the sprite that is displayed

        /// <summary>
        /// The speed at which the player moves.
        /// </summary>
        private const int PLAYER_SPEED = 500;                      //the speed at which the sprite moves

        /// <summary>
        /// The directions the player may travel.
        /// </summary>
        private const int MOVE_UP = -1;                             //value to move the sprite up
        private const int MOVE_DOWN = 1;                            //value to move the sprite down
        private const int MOVE_LEFT = -1;                           //value to move the sprite left
        private const int MOVE_RIGHT = 1;
        private int seed;
        #endregion
        Vector2 mDirection = Vector2.Zero;
        Vector2 mSpeed = Vector2.Zero;
        private Vector2 mStartingPosition = Vector2.Zero;
        public float spawnTimer = 0f;
        public Vector2 distanceFromCenter = Vector2.Zero;

        /// <summary>
        /// Sets the player's Sprite texture using the content manager.
        /// </summary>
        /// <remarks>
        /// The player's Sprite texture will be defined by the content managers assets and texture path.
        /// </remarks>
        /// <param name="CM"> The content manager of the game project.</param>
        public void LoadContent(ContentManager CM, Vector2 position)
        {

            /// Set the location for the player's Sprite.

            this.Position = position;

            /// Load the Sprite image.
            base.LoadContent(CM, PLAYER_ASSETNAME);

            /// Sets the size of the Sprite Source.
            this.Source = new Rectangle(0, 0, this.mSpriteTexture.Width, this.mSpriteTexture.Height);

            /// Make the Sprite visible.
            this.Visible = true;

            Random r = new Random();
            seed = r.Next();
            // At scale 0.33 the computer paddle sits at the far depth, the same 0.33 at which the
            // ball turns back in CheckCollision.
            ScaleX = 0.33f;
            ScaleY = 0.33f;
        }
        /// <summary>
        /// This function updates the Sprite for input and collision.
        /// </summary>
        ///<param name="GT">    ///a refference to the game's GameTime. </param>
        /// <param name="CM">    ///A refference to the game's ContentManager. </param>
        /// <param name="ball">    ///a refference to the game's ball </param>
        /// <param name="tc">    ///touch location. </param>
        /// <param name="playerIndex"> A reference to the player index </param>
        public void Update(GameTime GT, ContentManager CM, Ball ball, PlayerIndex playerIndex, TouchCollection tc)
        {
            // Origin is the texture centre in unscaled pixels; UpdateMovement scales it by 0.33
            // along with distanceFromCenter.
            this.origin.X = mSpriteTexture.Width / 2;
            this.origin.Y = mSpriteTexture.Height / 2;

            this.UpdateMovement(tc);
            this.CheckCollision(ball, CM);

            // mSpeed and mDirection are always zero here, so this call only refreshes the bounding
            // box from the clamped Position.
            base.Update(GT, this.mSpeed, this.mDirection);
        }

        /// <summary>
        /// Updates the movement.
        /// </summary>
        private void UpdateMovement(TouchCollection tc)
        {
            mSpeed = Vector2.Zero;
            mDirection = Vector2.Zero;

            // The paddle follows the ball's offset from the centre but moves at most 5 units per
            // frame on each axis, which is what lets the ball get past it.
            distanceFromCenter.X = MathHelper.Clamp(Level.ball.distanceFromCenter.X, distanceFromCenter.X - 5, distanceFromCenter.X + 5);
            distanceFromCenter.Y = MathHelper.Clamp(Level.ball.distanceFromCenter.Y, distanceFromCenter.Y - 5, distanceFromCenter.Y + 5);

            // Maps the tracked offset onto the far plane by the same 0.33 scale the ball has when
            // it reaches this depth.
            this.Position = center + (distanceFromCenter - origin) * 0.33f;

            /// Clamp the Sprite within the viewable window.
            if (Position.X > 532 - Size.Width)
            {
                this.Position.X = 532 - Size.Width;
            }
            if (Position.X < 268)
            {
                this.Position.X = 268;
            }
            if (Position.Y > 319.2f - Size.Height)
            {
                this.Position.Y = 319.2f - Size.Height;
            }
            if (Position.Y < 160.8)
            {
                this.Position.Y = 160.8f;
            }
        }
        private Vector2 Rand()
        {
            Vector2 temp = Vector2.Zero;

            // A fresh Random is built from seed each call and seed is then incremented, so the
            // sequence of results is fixed once LoadContent chooses the seed; x is in 100..1180, y
            // in 100..620.
            Random random = new Random(seed);
            Random randomOne = new Random(random.Next());

            float x = random.Next(100, 1181);
            float y = randomOne.Next(100, 621);
            temp = new Vector2(x, y);

            seed++;
            return temp;
        }
        /// <summary>
        /// Draw the Sprite.
        /// </summary>
        /// <param name="theSpriteBatch"> Used to draw the Sprite. </param>
        /// <param name="theColor"> The color to draw the sprite.. </param>
        public void Draw(SpriteBatch theSpriteBatch, Color theColor)
        {
            theSpriteBatch.Draw(this.mSpriteTexture, this.BoundingBox, theColor);
        }
        private void CheckCollision(Ball ball, ContentManager content)
        {
            /// Check for any collision between Sprites.
            if (this.BoundingBox.Intersects(ball.BoundingBox) && ball.ScaleX <= 0.33f)
                {
                    content.Load<SoundEffect>("UI_Misc12").Play();
                    Level.currentBatColor++;

                    // Wraps the colour index so it stays a valid index into Level.colors.
                    if (Level.currentBatColor == Level.colors.Length)
                        Level.currentBatColor = 0;

                    ball.forward = true;
                }
        }

    }
}
