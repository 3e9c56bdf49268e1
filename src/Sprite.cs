using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace _3D_Pong
{
    /// <summary>
    /// The Sprite class is responsible for drawing any type of 2D geometric primitives, such as Bat, Ball
    ///</summary>
    public class Sprite
    {
        /// <summary>
        /// Asset name of the sprite.
        /// </summary>
        public string AssetName;

        /// <summary>
        /// The texture.
        /// </summary>
        protected Texture2D mSpriteTexture;
        /// <summary>
        /// The position of the sprite.
        /// </summary>
        public Vector2 Position = new Vector2(0f, 0f);
        public Vector2 Location = Vector2.Zero;
        public Rectangle Size = Rectangle.Empty;
        public Rectangle BoundingBox = Rectangle.Empty;
        /// <summary>
        /// The bounding rectangle of the texture.
        /// </summary>
        private Rectangle mSource;
        #region Properties
        public Rectangle Source
        {
            get { return this.mSource; }
            set
            {
                this.mSource = value;
                // Size and BoundingBox are recomputed whenever Source or a scale changes, so they
                // always match the drawn size; e.g. a 60x60 source at scale 0.33 gives a 19x19 box
                // after int truncation.
                Size = new Rectangle(0, 0, (int)(Source.Width * ScaleX), (int)(Source.Height * ScaleY));
                BoundingBox = new Rectangle((int)Position.X, (int)Position.Y, Size.Width, Size.Height);

            }
        }
        /// <summary>
        /// The x scale of the texture
        /// </summary>
        private float mScaleX = 1.0f;
        public float ScaleX
        {
            get { return this.mScaleX; }
            set
            {
                this.mScaleX = value;
                // Reads both scales through the properties, so setting ScaleX before ScaleY
                // briefly uses the old ScaleY; the second setter corrects it.
                Size = new Rectangle(0, 0, (int)(Source.Width * ScaleX), (int)(Source.Height * ScaleY));
                BoundingBox = new Rectangle((int)Position.X, (int)Position.Y, Size.Width, Size.Height);
            }
        }
        /// <summary>
        /// The y scale of the texture
        /// </summary>
        private float mScaleY = 1.0f;
        public float ScaleY
        {
            get { return this.mScaleY; }
            set
            {
                this.mScaleY = value;
                Size = new Rectangle(0, 0, (int)(Source.Width * ScaleX), (int)(Source.Height * ScaleY));
                BoundingBox = new Rectangle((int)Position.X, (int)Position.Y, Size.Width, Size.Height);

            }
        }
        public float mRotation = 0.0f;
        public Vector2 origin = Vector2.Zero;
        public bool Visible = true;
        public int alpha = 255;
        public Color color = Color.White;
        public Ray mRay = new Ray(Vector3.Zero, Vector3.Zero);

        #endregion

        /// <summary>
        /// This functions the sprite and asset name to the passed in values.
        /// </summary>
        /// <param name="theContentManager"> The content manager to load the texture.</param>
        /// <param name="theAssetName"> The name of the Asset to load.</param>
        virtual public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            this.mSpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            AssetName = theAssetName;
            this.Source = new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height);
            this.Size = new Rectangle(0, 0, (int)(mSpriteTexture.Width * ScaleX), (int)(mSpriteTexture.Height * ScaleY));
            BoundingBox = new Rectangle((int)Position.X, (int)Position.Y, Size.Width, Size.Height);
        }
        /// <summary>
        /// Draw the Sprite.
        /// </summary>
        /// <param name="theSpriteBatch"> Used to draw the texture. </param>
        virtual public void Draw(SpriteBatch theSpriteBatch)
        {
            // The origin is added to the position because Draw rotates and places around the
            // origin; adding it back keeps Position as the top-left corner of the sprite.
            theSpriteBatch.Draw(this.mSpriteTexture, Position + origin, this.Source,
                    new Color(color.R, color.G, color.B, alpha),
                    mRotation, origin, new Vector2(ScaleX, ScaleY), SpriteEffects.None, 0f);
           
        }
        /// <summary>
        /// This function updates the sprite for movement.
        /// </summary>
        /// <param name="theGameTime"> Provides a snapshot of timing values. </param>
        /// <param name="theSpeed"> The speed to move the sprite. </param>
        /// <param name="theDirection"> The direction to move the sprite. </param>
        public void Update(GameTime theGameTime, Vector2 theSpeed, Vector2 theDirection)
        {
            // The ball's position comes from its distanceFromCenter multiplied by its
            // scale, so as the scale shrinks the ball moves toward the centre at (400, 240) and
            // looks further away.
            if (AssetName == "Ball")
            {
                     // Movement is scaled by the elapsed seconds, so speed is in pixels per second
                     // whatever the frame rate.
                     Level.ball.distanceFromCenter += theDirection * theSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    Position.X = 400 + Level.ball.distanceFromCenter.X * ScaleX;
                    Position.Y =  240 + Level.ball.distanceFromCenter.Y * ScaleY;
                }
            else
                this.Position += theDirection * theSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds;

            // Location accumulates the same movement for every sprite, including the ball, whose
            // Position is instead derived from distanceFromCenter.
            this.Location += theDirection * theSpeed* (float)theGameTime.ElapsedGameTime.TotalSeconds;

            // Only the box position is refreshed; its size keeps whatever the last Source or scale
            // setter gave it.
            BoundingBox.X = (int)Position.X;
            BoundingBox.Y = (int)Position.Y;

        }
    }
}
