using Microsoft.Xna.Framework.GamerServices;

namespace _3D_Pong
{
    /// <summary>
    /// Keeps the points and the level of the solo game and the points of a game against the computer.
    /// </summary>
    public static class Score
    {
        /// <summary>
        /// Hits it takes to reach the next level.
        /// </summary>
        public const int HITS_PER_LEVEL = 5;

        /// <summary>
        /// Points that win a game against the computer.
        /// </summary>
        public const int WINNING_POINTS = 5;

        /// <summary>
        /// The current level, 1 at the start; the ball's speed grows with it.
        /// </summary>
        public static int Multiplier = 1;
        public static int HighestLevel = 1;
        public static int PlayerScore = 0;
        public static int FinalScore = 0;
        public static int Player1Score = 0;
        public static int Player2Score = 0;
        static int hits = 0;

        /// <summary>
        /// Scores a return; every few of the player's hits the next level starts.
        /// </summary>
        /// <param name="player"> True for the player's hit. </param>
        public static void Hit(bool player)
        {
            if (!player)
                return;
            PlayerScore += 10 * Multiplier;
            hits++;
            if (hits % HITS_PER_LEVEL == 0)
            {
                Multiplier++;
                if (Multiplier > HighestLevel)
                    HighestLevel = Multiplier;
                Level.currentBallColor = (Level.currentBallColor + 1) % Level.colors.Length;
            }
        }

        /// <summary>
        /// A missed ball: a point for the other side against the computer, the end of a solo game.
        /// </summary>
        public static void Miss()
        {
            if (Level.vs)
            {
                if (Level.leftout)
                    Player1Score++;
                else
                    Player2Score++;

                if (Player1Score < WINNING_POINTS && Player2Score < WINNING_POINTS)
                    return;
                Game1.menu.currentState = Player1Score >= WINNING_POINTS ? Menu.state.P1Winner : Menu.state.P2Winner;
            }
            else
            {
                FinalScore = PlayerScore * HighestLevel;
                Game1.HighScores.Add(FinalScore);
                Game1.HighScores.Sort((a, b) => b.CompareTo(a));
                if (Game1.HighScores.Count > 10)
                    Game1.HighScores.RemoveAt(10);
                Game1.menu.currentState = Menu.state.HighScore;
            }

            Game1.level.Enabled = false;
            Game1.menu.Enabled = true;
            if (Guide.IsTrialMode)
                Game1.adManager.Visible = true;
        }

        /// <summary>
        /// Everything back to the start of a game.
        /// </summary>
        public static void Restart()
        {
            Multiplier = 1;
            HighestLevel = 1;
            PlayerScore = 0;
            FinalScore = 0;
            Player1Score = 0;
            Player2Score = 0;
            hits = 0;
        }
    }
}
