/*
 * Drives the game's menu screens as a small state machine held in currentState. Update changes the
 * state from the Back button and from touch releases, and Draw reads it to pick which text to
 * show. Leaving the menu for play is done by disabling this component and enabling Game1.level,
 * hiding the ad manager first in trial mode. The score and winner screens keep Level.ball inactive
 * until Back returns to Main. Initialize must run before Update or Draw, since it loads both fonts
 * and stores the Game1 used for exiting.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Phone.Tasks;
 

namespace _3D_Pong
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class Menu : Microsoft.Xna.Framework.GameComponent
    {
        SpriteFont font, scoreFont;
        Game1 game1;
        /// <summary>
        /// The order of the values matters: Back on Main steps currentState down by one to reach
        /// Start.
        /// </summary>
        public enum state : int
        {
            Start,
            Main,
            Pause,
            HighScore,
            P2Winner,
            P1Winner
        }
        public state currentState = state.Start;
        /// <summary>
        /// True while a finger is down; clearing it on release makes each tap act exactly once.
        /// </summary>
        bool menuPress = false;
        /// <summary>
        /// Last touch seen while the finger was down; tap handling reads its position after
        /// release, because the collection is empty by then.
        /// </summary>
        public TouchLocation previousLocation = new TouchLocation();
        /// <summary>
        /// When false, one Back press in Pause only resets it to true instead of resuming, so that
        /// press is swallowed.
        /// </summary>
        public bool canback = true;

        public Menu(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Takes the content manager and Game1 as arguments, then calls the base Initialize after
        /// loading both fonts.
        /// </summary>
        public void Initialize(ContentManager Content, Game1 game)
        {

            font = Content.Load<SpriteFont>("menuFont");
            scoreFont = Content.Load<SpriteFont>("ScoreFont");
            game1 = game;
            base.Initialize();
        }

        /// <summary>
        /// Update to handle the user's menu choice.
        /// </summary>
        ///<param name="gameTime">    ///a refference to the game's GameTime. </param>
        /// <param name="tc">    ///a refference to TouchCollection, used for user interface.</param>

        public void Update(GameTime gameTime, TouchCollection tc)
        {
            // Done on every Update, so the ball stays stopped for as long as one of these result
            // screens is shown.
            if (currentState == state.HighScore || currentState == state.P1Winner
                || currentState == state.P2Winner)
                Level.ball.active = false;

            // Back is read as the current button state, so its action runs on each Update while
            // the button is held down.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                switch (currentState)
                {
                    case state.Start:
                        // Start --> Exit
                        game1.Exit();
                        break;
                    case state.Main:
                        // Main --> Start
                        currentState--;
                        break;
                    case state.Pause:
                        // Resume
                        if (canback)
                        {
                            // currentState is left as Pause here; only the level is re-enabled, so
                            // the state still reads Pause afterwards.
                            this.Enabled = false;
                            if (Guide.IsTrialMode)
                                Game1.adManager.Visible = false;

                            Game1.level.Enabled = true;
                        }
                        else
                            canback = true;
                        break;
                    case state.HighScore:
                        currentState = state.Main;
                        Level.ball.active = true;
                        break;
                    case state.P1Winner:
                        currentState = state.Main;
                        Level.ball.active = true;
                        break;

                    case state.P2Winner:
                        currentState = state.Main;
                        Level.ball.active = true;
                        break;
                }
            }
            //Get the position of the screen that the player touched.
            if (tc.Count > 0)
            {
                // Only the first touch is kept; any further fingers in the collection are ignored.
                menuPress = true;
                previousLocation = tc[0];
            }
            else
            {
                // Reached on the first Update with no touches after a press, and the action uses
                // where the finger last was.
                if (menuPress)          ///if the user has released the screen
                {
                    switch (currentState)
                    {
                        case state.Start:
                            // A tap in the top 50 pixels, where the info text is drawn, opens the
                            // message box. Its callback runs later, not within this Update, and
                            // its buttons are "OK" at index 0 and "Email" at index 1.
                            if (previousLocation.Position.Y < 50)
                            {
                                //Email support
                                Guide.BeginShowMessageBox("3D Pong", "Version: 1.0" + "\n" +
                                    "Support: support@mail.example", new List<string> { "OK", "Email" }, 0, MessageBoxIcon.None, new AsyncCallback(support), null);
                            }
                            else
                                currentState = state.Main;
                            break;
                        case state.Main:
                            ///starts a new game.
                            this.Enabled = false;

                            if (Guide.IsTrialMode)
                                Game1.adManager.Visible = false;

                            Game1.level.Enabled = true;
                            // The ball is hidden, both colour indexes are reset to 0 and the score
                            // is restarted, so every new game starts from the same state.
                            Level.ball.Visible = false;
                            Level.currentBatColor = 0;
                            Level.currentBallColor = 0;
                            Score.Restart();

                            // The Main screen is split at Y 240: the top half, drawn as "High
                            // Score", sets Level.vs false, and the bottom half, drawn as "Vs
                            // Computer", sets it true. For example, a tap released at Y 300 starts
                            // a game with vs true.
                            if (previousLocation.Position.Y < 240)
                                Level.vs = false;
                            else
                                Level.vs = true;
                            break;
                       
                        case state.Pause:
                            // The top half resumes play and moves the menu to Main for the next
                            // time it opens. The bottom half goes to the main menu and hides the
                            // ball while the level stays disabled.
                            if (previousLocation.Position.Y < 240)
                            {
                                this.Enabled = false;

                                if (Guide.IsTrialMode)
                                    Game1.adManager.Visible = false;

                                Game1.level.Enabled = true;
                                currentState = state.Main;
                            }
                            else
                            {
                                currentState = state.Main;
                                Level.ball.Visible = false;
                            }
                            break;
                    }
                    menuPress = false;
                }
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Opens the e-mail support task when chosen.
        /// </summary>
        /// <param name="result"> Holds the result of button click </param>
        void support(IAsyncResult result)
        {
            // Any exception from ending the box or opening the compose task is discarded, so a
            // failed email attempt leaves the menu as it was.
            try
            {
                // EndShowMessageBox gives the index of the chosen button, so 1 is the second
                // button, "Email". Dismissing the box gives no index, and nothing happens.
                if (Guide.EndShowMessageBox(result) == 1)
                {
                    EmailComposeTask email = new EmailComposeTask();
                    email.To = "support@mail.example";
                    email.Subject = "Alien Invasion Bounce Lite";
                    email.Show();
                }
            }
            catch { }
        }
        /// <summary>
        /// Draws the Menu.
        /// </summary>
        /// <param name="spriteBatch"> Used for the drawing. </param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Each state draws its own text in black. Positions are in screen pixels and line up
            // with the touch zones that Update tests, such as the Y 240 split between the two
            // options.
            switch (currentState)
            {

                case state.Start:
                    spriteBatch.DrawString(font, "Pong 3D", new Vector2(290f, 200), Color.Black);
                    spriteBatch.DrawString(scoreFont, "Touch to start", new Vector2(320f, 300), Color.Black);
                    spriteBatch.DrawString(scoreFont, "CLICK FOR INFO", new Vector2(300f, 10f), Color.Black);
                    break;
                case state.Main:
                    spriteBatch.DrawString(font, "High Score", new Vector2(200f, 125f), Color.Black);
                    spriteBatch.DrawString(font, "Vs Computer", new Vector2(195, 325), Color.Black);
                    break;
                case state.Pause:
                    spriteBatch.DrawString(font, "Resume", new Vector2(300f, 125f), Color.Black);
                    spriteBatch.DrawString(font, "Menu", new Vector2(330, 325), Color.Black);
                    break;
                case state.HighScore:
                    spriteBatch.DrawString(scoreFont, "Score: " + Score.PlayerScore, new Vector2(240f, 100f), Color.Black);
                    spriteBatch.DrawString(scoreFont, "Highest Level Reached: " + Score.HighestLevel, new Vector2(240f, 130f), Color.Black);
                    spriteBatch.DrawString(scoreFont, "Final Score: " + Score.FinalScore, new Vector2(240f, 160f), Color.Black);
                    spriteBatch.DrawString(scoreFont, "High Scores:", new Vector2(240f, 190f), Color.Black);
                    for (int i = 0; i < Game1.HighScores.Count; i++)
                    {
                        // Ranks are padded to two characters by "{0, 2}". Rows start at Y 240 (220
                        // + 1 × 20) and step 20 pixels each, so rank 10 sits at Y 420.
                        spriteBatch.DrawString(scoreFont, String.Format("{0, 2}", i + 1) 
                            + ": " + Game1.HighScores[i].ToString(), new Vector2(240f, 220 + ((i + 1) * 20)), Color.Black);
                    }
                    spriteBatch.DrawString(scoreFont, "Press back to continue", new Vector2(240f, 450f), Color.Black);
                    break;
                case state.P1Winner:
                    spriteBatch.DrawString(font, "Winner:", new Vector2(300f, 100f), Color.Black);
                    spriteBatch.DrawString(font, "Player 1", new Vector2(270f, 200f), Color.Black);
                    spriteBatch.DrawString(font, Score.Player1Score + " - " + Score.Player2Score, new Vector2(320, 300), Color.Black);
                    spriteBatch.DrawString(scoreFont, "Press back to continue", new Vector2(240f, 450f), Color.Black);
                    break;

                case state.P2Winner:
                    spriteBatch.DrawString(font, "Winner:", new Vector2(300f, 100f), Color.Black);
                    spriteBatch.DrawString(font, "Player 2", new Vector2(270f, 200f), Color.Black);
                    // The winner's score is printed first, so this line lists Player2Score before
                    // Player1Score, the reverse of the P1Winner screen.
                    spriteBatch.DrawString(font, Score.Player2Score + " - " + Score.Player1Score, new Vector2(320, 300), Color.Black);
                    spriteBatch.DrawString(scoreFont, "Press back to continue", new Vector2(240f, 450f), Color.Black);
                    break;
            }
        }
    }
}
