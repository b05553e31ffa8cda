// Stand-in for Microsoft.Xna.Framework.GamerServices, the console's sign-in, trial and
// marketplace services, which have no desktop version. It is not a rebuild of them: one local
// profile is signed in on PlayerIndex.One, not signed in to LIVE and not allowed to buy; the game
// stays a trial (only a test may turn that off) and the marketplace sells nothing. Keyboard input
// completes at once with the text it offered, as when the player accepts the suggestion.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component the game adds for gamer services; there is nothing to pump here.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        /// <summary>
        /// Always a trial: there is no licence to be had here. Only a test sets it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// No system screen is ever shown.
        /// </summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>
        /// There is no marketplace: nothing is bought and the trial stays on.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
                                                          string defaultText, AsyncCallback callback, object state)
        {
            KeyboardInputResult result = new KeyboardInputResult(defaultText, state);
            if (callback != null)
                callback(result);
            return result;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((KeyboardInputResult)result).Text;
        }

        /// <summary>
        /// A keyboard entry that is complete from the start.
        /// </summary>
        class KeyboardInputResult : IAsyncResult
        {
            public readonly string Text;
            readonly object state;

            public KeyboardInputResult(string text, object state)
            {
                Text = text;
                this.state = state;
            }

            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public abstract class Gamer
    {
        /// <summary>
        /// The profiles signed in on this machine, by player index.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }

        /// <summary>
        /// A local profile: there is no LIVE service here.
        /// </summary>
        public bool IsSignedInToLive { get { return false; } }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        /// <summary>
        /// For tests: signs the local profile in on that index, as the player would.
        /// </summary>
        internal static void SignIn(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = new SignedInGamer("Player", playerIndex);
            SignedInGamers.Set(playerIndex, gamer);
            if (SignedIn != null)
                SignedIn(null, new SignedInEventArgs(gamer));
        }

        /// <summary>
        /// For tests: signs out whoever is signed in on that index.
        /// </summary>
        internal static void SignOut(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = SignedInGamers[playerIndex];
            if (gamer == null)
                return;
            SignedInGamers.Set(playerIndex, null);
            if (SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(gamer));
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = { new SignedInGamer("Player", PlayerIndex.One), null, null, null };

        /// <summary>
        /// Null where nobody is signed in.
        /// </summary>
        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }

        internal void Set(PlayerIndex index, SignedInGamer gamer)
        {
            gamers[(int)index] = gamer;
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }
}
