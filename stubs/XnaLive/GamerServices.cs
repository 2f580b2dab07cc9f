// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and marketplace),
// which MonoGame does not have. Player one is signed in under the machine's user name, the
// name the Net stand-in gives its local gamer; nobody else signs in. There is no store: the
// game stays unpaid (trial mode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        // Unpaid here. Only a test's own call may set this; the game and its starts never do.
        public static bool IsTrialMode { get; set; } = true;

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace asked for " + player + ": there is no store here, the game stays in trial mode.");
        }
    }

    public class GamerProfile { }

    public class Gamer
    {
        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public IAsyncResult BeginGetProfile(AsyncCallback callback, object asyncState)
        {
            Task<GamerProfile> result = Task.FromResult(new GamerProfile());
            callback?.Invoke(result);
            return result;
        }

        public GamerProfile EndGetProfile(IAsyncResult result)
        {
            return ((Task<GamerProfile>)result).Result;
        }
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex index, string gamertag)
        {
            PlayerIndex = index;
            Gamertag = gamertag;
        }

        public PlayerIndex PlayerIndex { get; }

        // Player one is signed in from the start, so this is never raised.
#pragma warning disable 67
        public static event EventHandler<SignedInEventArgs> SignedIn;
#pragma warning restore 67
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; }
    }

    // Only player one, under the machine's user name.
    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer> { new SignedInGamer(PlayerIndex.One, Environment.UserName) };

        public SignedInGamer this[PlayerIndex index] => gamers.Find(g => g.PlayerIndex == index);

        public IEnumerator<SignedInGamer> GetEnumerator() => gamers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
