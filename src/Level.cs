using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace _3D_Pong
{
    /// <summary>
    /// The play: the ball, the player's paddle at the near plane and the computer's at the far one.
    /// </summary>
    public class Level : Microsoft.Xna.Framework.GameComponent
    {
        public static Ball ball;
        public static Player bat1;
        public static Comp bat2;

        /// <summary>
        /// True in a game against the computer, false in the solo High Score game.
        /// </summary>
        public static bool vs = false;

        /// <summary>
        /// Set when the computer missed the last ball, cleared when the player did.
        /// </summary>
        public static bool leftout = false;

        public static Color[] colors = { Color.Yellow, Color.LimeGreen, Color.Orange, Color.Magenta, Color.White };
        public static int currentBatColor = 0;
        public static int currentBallColor = 0;

        SpriteFont scoreFont;

        public Level(Game game)
            : base(game)
        {
            // The menu enables the level when a game starts.
            Enabled = false;
        }

        /// <summary>
        /// Loads the ball and both paddles.
        /// </summary>
        public override void Initialize()
        {
            scoreFont = Game.Content.Load<SpriteFont>("ScoreFont");
            ball = new Ball();
            ball.LoadContent(Game.Content);
            ball.Visible = false;
            bat1 = new Player();
            bat1.LoadContent(Game.Content, new Vector2(340, 200));
            bat2 = new Comp();
            bat2.LoadContent(Game.Content, new Vector2(380, 227));
            base.Initialize();
        }

        /// <summary>
        /// Pauses on Back, serves a new ball when there is none, then moves the ball and the paddles.
        /// </summary>
        ///<param name="gameTime">    ///a refference to the game's GameTime. </param>
        /// <param name="tc">    ///the touches of this frame. </param>
        public void Update(GameTime gameTime, TouchCollection tc)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                // canback = false lets the menu take this same press without resuming at once.
                Enabled = false;
                Game1.menu.Enabled = true;
                Game1.menu.currentState = Menu.state.Pause;
                Game1.menu.canback = false;
                if (Guide.IsTrialMode)
                    Game1.adManager.Visible = true;
                return;
            }

            // Spawned before the ball's update, so a missed ball is counted once.
            if (!ball.Visible)
            {
                ball.Spawn(Vector2.Zero, 1f);
                ball.forward = false;
                ball.active = false;

                // The waiting ball and its border stand at the centre at full size.
                ball.Update(gameTime, Vector2.Zero, Vector2.Zero);
                ball.Border.Position = Vector2.Zero;
                ball.Border.ScaleX = 1f;
                ball.Border.ScaleY = 1f;
            }

            ball.Update(gameTime, Game.Content, tc);
            ball.color = colors[currentBallColor];

            // A ball waiting for its serve sits over the paddle at scale 1: no hits until it flies.
            if (ball.active && ball.Visible)
            {
                bat1.Update(gameTime, Game.Content, ball, PlayerIndex.One, tc);
                if (vs)
                    bat2.Update(gameTime, Game.Content, ball, PlayerIndex.Two, tc);
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the far paddle, the ball with its border, the near paddle and the score line.
        /// </summary>
        /// <param name="spriteBatch"> Used for the drawing. </param>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (vs)
                bat2.Draw(spriteBatch, colors[currentBatColor]);
            ball.Draw(spriteBatch, colors[currentBallColor]);
            bat1.Draw(spriteBatch, colors[currentBatColor]);

            string line = vs ? "Player 1: " + Score.Player1Score + "   Player 2: " + Score.Player2Score
                : "Score: " + Score.PlayerScore + "   Level: " + Score.Multiplier;
            spriteBatch.DrawString(scoreFont, line, new Vector2(10f, 10f), Color.Black);
        }
    }
}
