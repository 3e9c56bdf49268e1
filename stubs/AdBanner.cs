// Stand-in for the phone's ad control: a blank grey 480x80 banner at the bottom, drawn while Visible.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _3D_Pong
{
    public class AdBanner : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        Texture2D blank;

        public AdBanner(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            blank = new Texture2D(GraphicsDevice, 1, 1);
            blank.SetData(new[] { Color.Gray });
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(blank, new Rectangle(160, 400, 480, 80), Color.White);
            spriteBatch.End();
        }
    }
}
