// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have.
// Sign-in services are not rebuilt: ShowSignIn signs a local profile in at once, named after
// the user's login, and the Guide overlay is never shown.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class SignedInGamer
    {
        public string Gamertag { get; internal set; }
    }

    public class SignedInGamerCollection
    {
        internal SignedInGamer Local;

        // The one local profile stands for every pad once it is signed in.
        public SignedInGamer this[PlayerIndex index] => Local;
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public static class Guide
    {
        public static bool IsVisible => false;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers.Local = new SignedInGamer { Gamertag = Environment.UserName };
        }
    }
}
