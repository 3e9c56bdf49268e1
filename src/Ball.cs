using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;

namespace _3D_Pong
{
    /// <summary>
    /// Responsible for holding all the information for the ball.
    /// </summary>
    public class Ball : Sprite
    {
        public Vector2 mDirection = new Vector2(1f, 0.75f);
        public bool active = true;
        public bool forward = false;
        #region Fields

        public Sprite Border = new Sprite();

        private Vector2 center = new Vector2(400, 240);
        #endregion
        public Vector2 distanceFromCenter = Vector2.Zero;

        /// <summary>
        /// Sets the Sprite texture using the content manager.
        /// </summary>
        /// <param name="CM"> The content manager of the game project.</param>
        public void LoadContent(ContentManager CM)
        {
            // leftout is set when the computer misses, so the next ball starts heading the other
            // way.
            if (Level.leftout)
                this.mDirection = new Vector2(-1f, 0.75f);

            Border.LoadContent(CM, "Border");
            /// Load the Sprite's texture.
            base.LoadContent(CM, "Ball");
            
        }
        /// <summary>
        /// Updates the Sprite's movement and direction.
        /// </summary>
        /// <param name="GT">    ///a refference to the game's GameTime. </param>
        public void Update(GameTime GT, ContentManager content, TouchCollection tc)
        {
            if (tc.Count > 0)
            {
                active = true;
            }
            ///If the ball is active update it's state.
            if (active)
            {
                UpdateMovement( content, GT);
                // Both origin components use the texture width, which gives the correct centre for
                // a square ball texture only.
                origin.X = mSpriteTexture.Width / 2 * ScaleX;
                origin.Y = mSpriteTexture.Width / 2 * ScaleY;
                /// Update the Sprite.
                base.Update(GT, new Vector2(((50 * Score.Multiplier) + 100), ((50 * Score.Multiplier) + 100)), mDirection);
                /// Set the border so that it has the same scale as the ball
                Border.Position = new Vector2(center.X - (center.X * ScaleX), center.Y - (center.Y * ScaleY));
                Border.ScaleX = ScaleX;
                Border.ScaleY = ScaleY;
                Border.color = Color.Red;
                Border.Update(GT, Vector2.Zero, Vector2.Zero);
            }
        }
        public void UpdateMovement(ContentManager content, GameTime GT)
        {
            ///Move the ball forward or back
            if (!forward)
            {
                // Depth speed also grows with the multiplier: at 1 the scale changes by 0.2 per
                // second, so going from 1.0 to 0.33 takes about 3.3 seconds.
                ScaleX -= 0.2f * (float)GT.ElapsedGameTime.TotalSeconds * (Score.Multiplier);
                ScaleY -= 0.2f * (float)GT.ElapsedGameTime.TotalSeconds * (Score.Multiplier);
            }
            else
            {
                ScaleX += 0.2f * (float)GT.ElapsedGameTime.TotalSeconds * (Score.Multiplier);
                ScaleY += 0.2f * (float)GT.ElapsedGameTime.TotalSeconds * (Score.Multiplier);
            }

            ///Check to see if the ball is collideing with the border and bounce it off if it does.
            if ((BoundingBox.Left < Border.BoundingBox.Left && mDirection.X < 0) ||
                (BoundingBox.Right > Border.BoundingBox.Right && mDirection.X > 0))
            {
                mDirection.X *= -1;

                content.Load<SoundEffect>("UI_Misc12").Play();
            }

            if ((BoundingBox.Bottom > Border.BoundingBox.Bottom && mDirection.Y > 0) ||
                (BoundingBox.Top < Border.BoundingBox.Top && mDirection.Y < 0))
            {
                mDirection.Y *= -1;

                content.Load<SoundEffect>("UI_Misc12").Play();
            }


            // In solo play there is no computer paddle, so the ball always turns back at the far
            // depth.
            if (ScaleX <= 0.33f && (!Level.vs))
            {
                content.Load<SoundEffect>("UI_Misc12").Play();
                forward = true;
            }

            // The ball has passed the near plane without touching the player paddle: the player
            // misses and the ball is hidden until it is spawned again.
            if (ScaleX > 1.0f && !BoundingBox.Intersects(Level.bat1.BoundingBox))
            {
                Level.leftout = false;
                Score.Miss();
                Visible = false;
            }

            // In a game against the computer, a ball that gets behind the far plane without
            // touching the computer paddle is the computer's miss.
            if (ScaleX < 0.33f && !BoundingBox.Intersects(Level.bat2.BoundingBox)  && Level.vs)
            {
                Level.leftout = true;
                Score.Miss();
                Visible = false;
            }


        }
        public void Spawn(Vector2 position, float scale)
        {
            Random random = new Random();
            // Picks one of four diagonal directions; the x part is 0.5 to 1.5 in size before
            // normalising, and the result is scaled to a length of 2.
            switch (random.Next() % 4)
            {
                case 0:
                    mDirection = Vector2.Normalize(new Vector2(((float)random.NextDouble() + 0.5f), 1)) * new Vector2(2, 2);
                    break;

                case 1:
                    mDirection = Vector2.Normalize(new Vector2(((-1) * (float)random.NextDouble() - 0.5f), -1)) * new Vector2(2, 2);
                    break;

                case 2:
                    mDirection = Vector2.Normalize(new Vector2(((-1) * (float)random.NextDouble() - 0.5f), 1)) * new Vector2(2, 2);
                    break;

                case 3:
                    mDirection = Vector2.Normalize(new Vector2(((float)random.NextDouble() + 0.5f), -1)) * new Vector2(2, 2);
                    break;

            }
            // distanceFromCenter is the offset from the screen centre, so position is taken as an
            // offset, not screen coordinates.
            distanceFromCenter = position;
            this.Source = new Rectangle(0, 0, this.mSpriteTexture.Width, this.mSpriteTexture.Height);

            /// Make the Sprite visible.
            this.Visible = true;

            ScaleX = scale;
            ScaleY = scale;
        }
        /// <summary>
        /// Draw the Sprite.
        /// </summary>
        /// <param name="theSpriteBatch"> Used to draw the Sprite. </param>
        /// <param name="theColor"> The color to draw the sprite.. </param>
        public void Draw(SpriteBatch theSpriteBatch, Color theColor)
        {
            if (Visible)
            {
                base.Draw(theSpriteBatch);
                Border.Draw(theSpriteBatch);
            }
        }

    }
}
