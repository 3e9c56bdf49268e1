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
    /// Responsible for holding all the information for the player.
    /// </summary>
    public class Player : Sprite
    {
        
        GraphicsDeviceInformation GDI = new GraphicsDeviceInformation();

        
        #region Fields
        /// <summary>
        /// Asset name of the Sprite's Texture.
        /// </summary>
        private const string PLAYER_ASSETNAME = "Paddle";           //the sprite that is displayed

        /// <summary>
        /// The speed at which the player moves.
        /// </summary>
        private const int PLAYER_SPEED = -700;                      //the speed at which the sprite moves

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
                this.origin.X = mSpriteTexture.Width / 2;
                this.origin.Y = mSpriteTexture.Height / 2;

                this.UpdateMovement(tc);
                this.CheckCollision(ball, CM);

                base.Update(GT, this.mSpeed, this.mDirection);
        }

        /// <summary>
        /// Updates the movement.
        /// </summary>
        private void UpdateMovement(TouchCollection tc)
        {
            mSpeed = Vector2.Zero;
            mDirection = Vector2.Zero;
            
            // The paddle moves only while the first touch is within 40 pixels of its centre, so
            // the finger must start on the paddle to drag it.
            if(!(tc.Count <= 0 || Math.Abs(Vector2.Distance(Position + origin, tc[0].Position)) > 40))
            {
                float distanceX = Position.X + origin.X - tc[0].Position.X;
                float distanceY = Position.Y + origin.Y - tc[0].Position.Y;
                // Angle from the touch to the paddle centre; with the negative speed below, the
                // paddle moves toward the finger at 700 pixels per second.
                float angle = (float)Math.Atan2(
                    distanceY,
                    distanceX);

                mDirection.X = (float)Math.Cos(angle);
                mDirection.Y = (float)Math.Sin(angle);
                  
                mSpeed.Y = PLAYER_SPEED;
                mSpeed.X = PLAYER_SPEED;
            }
        }
        private Vector2 Rand()
        {
            Vector2 temp = Vector2.Zero;

            Random random = new Random(seed);
            // A second generator seeded from the first gives y a different sequence from x;
            // results stay repeatable for a given seed.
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
                if (this.BoundingBox.Intersects(ball.BoundingBox) && ball.ScaleX >= 1.0f)
                {
                    // The return angle is the distance between paddle corner and ball centre as a
                    // fraction of paddle height, times 180 degrees; e.g. a distance of half the
                    // height gives 90 degrees, sending the ball straight up.
                    float rotate = MathHelper.ToRadians(Vector2.Distance(Position,ball.Position + ball.origin)/Size.Height* 180);
                    ball.mDirection.X = (float)(Math.Cos(rotate));
                    ball.mDirection.Y = (float)(Math.Sin(rotate) * -1);

                    content.Load<SoundEffect>("UI_Misc12").Play();
                    Level.currentBatColor++;
                    // Score.Hit is only called for the player's hit, not for the computer's.
                    Score.Hit(true);

                    if (Level.currentBatColor == Level.colors.Length)
                        Level.currentBatColor = 0;

                    // Sends the ball back toward the far end, so its scale starts shrinking.
                    ball.forward = false;
                }
        }

    }
}
