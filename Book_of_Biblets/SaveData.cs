namespace Book_of_Biblets
{
    /// <summary>
    /// Everything one player keeps between sessions: what is unlocked, the options, and the best
    /// result of each game. A result of 0 means no record yet.
    /// </summary>
    public class SaveData
    {
        public bool story1Unlocked, story2Unlocked, story3Unlocked, story4Unlocked, story5Unlocked, story6Unlocked, story7Unlocked;
        public bool games1Unlocked, games2Unlocked, games3Unlocked, games4Unlocked, games5Unlocked, games6Unlocked, games7Unlocked;

        public bool music = true;
        public bool sound = true;
        public bool narration = true;

        /// <summary>
        /// Best trivia scores, higher is better.
        /// </summary>
        public int trivia1, trivia2, trivia3, trivia4, trivia5, trivia6, trivia7;

        public int starsCaught;
        public int applesMoves;
        public int jigsawTime;
        public int TowerMoves;
        public int AbramsMoves;
        public int EsauMoves;
        public int JacobsScore;
    }
}
