// Stand-in for the Xbox Live sign-in service these machines lack: nobody is signed in unless a
// caller adds a Gamer to Gamer.SignedInGamers, as a test does.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerProfile
    {
        public Texture2D GamerPicture { get; set; }
    }

    public class SignedInGamerCollection:List<Gamer>
    {
        //the gamer signed in on that pad, or null
        public Gamer this[PlayerIndex playerIndex]
        {
            get { return Find(gamer => gamer.PlayerIndex == playerIndex); }
        }
    }

    public class Gamer
    {
        GamerProfile profile;

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public PlayerIndex PlayerIndex { get; private set; }

        public Gamer(PlayerIndex playerIndex, Texture2D gamerPicture)
        {
            PlayerIndex = playerIndex;
            profile = new GamerProfile { GamerPicture = gamerPicture };
        }

        public GamerProfile GetProfile()
        {
            return profile;
        }
    }
}
