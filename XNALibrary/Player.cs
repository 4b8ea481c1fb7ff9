namespace XNALibrary
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;

    /// <summary>
    /// The active player's controller and sign-in details, answered by gamer services.
    /// </summary>
    public class Player
    {
        public PlayerIndex Index { get; set; }

        /// <summary>
        /// Null when nobody is signed in on that controller.
        /// </summary>
        public string Gamertag(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            return gamer == null ? null : gamer.Gamertag;
        }

        public bool IsSignedIn(PlayerIndex index)
        {
            return Gamer.SignedInGamers[index] != null;
        }

        public bool IsAbleToPurchaseContent(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            return gamer != null && gamer.Privileges.AllowPurchaseContent;
        }
    }
}
