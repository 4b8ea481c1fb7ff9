// Stand-in for Microsoft.Xna.Framework.GamerServices, which MonoGame does not have. It is not a
// sign-in or marketplace service: one local player is signed in, the Guide never shows, the
// marketplace sells nothing, and the game is a trial unless a test's own code sets
// Guide.SimulateTrialMode to false.
namespace Microsoft.Xna.Framework.GamerServices
{
    using System;

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        /// <summary>
        /// Nothing has been bought here, so the game stays a trial.
        /// </summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static bool IsVisible { get { return false; } }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return null;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class SignedInGamer
    {
        public string Gamertag { get; private set; }
        public GamerPrivileges Privileges { get; private set; }

        internal SignedInGamer(string gamertag)
        {
            Gamertag = gamertag;
            Privileges = new GamerPrivileges();
        }
    }

    /// <summary>
    /// The machine's user is the one player, signed in on the first controller.
    /// </summary>
    public static class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        private SignedInGamer first = new SignedInGamer(Environment.UserName);

        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? first : null; }
        }
    }
}
