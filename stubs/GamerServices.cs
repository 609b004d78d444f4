// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices. There is no real sign-in and no
// marketplace: player One is a signed-in gamer, and the game was not bought (IsTrialMode answers
// SimulateTrialMode, which starts true). The storage device selector completes at once with the
// folder SavedGames in the user's home folder.
using System;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Answers the game's gamer-service calls at once and on the calling thread; this component
    /// adds nothing to GameComponent, so it does none of XNA's per-frame gamer-service work.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game aGame)
            : base(aGame)
        {
        }
    }

    public class SignedInGamer : Gamer
    {
    }

    public class SignedInGamerCollection
    {
        private SignedInGamer fOne = new SignedInGamer();

        public SignedInGamer this[PlayerIndex aIndex] { get { return aIndex == PlayerIndex.One ? fOne : null; } }
    }

    public abstract class Gamer
    {
        private static SignedInGamerCollection fSignedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return fSignedInGamers; } }
    }

    public static class Guide
    {
        private static bool fSimulateTrialMode = true;

        private class CompletedResult : IAsyncResult
        {
            private object fAsyncState;

            internal CompletedResult(object aAsyncState)
            {
                fAsyncState = aAsyncState;
            }

            public object AsyncState { get { return fAsyncState; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex aPlayer, AsyncCallback aCallback, object aState)
        {
            IAsyncResult lResult = new CompletedResult(aState);
            if (aCallback != null)
            {
                // The callback runs before Begin returns, so any caller code placed after the
                // Begin call runs after its callback.
                aCallback(lResult);
            }
            return lResult;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult aResult)
        {
            string lFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SavedGames");
            Directory.CreateDirectory(lFolder);
            return new StorageDevice(lFolder);
        }

        public static bool IsTrialMode { get { return fSimulateTrialMode; } }
        public static bool SimulateTrialMode { get { return fSimulateTrialMode; } set { fSimulateTrialMode = value; } }
        public static bool IsVisible { get { return false; } }
    }
}
