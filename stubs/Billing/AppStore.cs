// Stand-in for the phone's app store billing (an outside service, not available here): a purchase
// answers unpaid on a later frame, so nothing is bought and nothing is restored, unless a test has
// set AnswerPaid.
using System;
using System.Collections.Generic;
using MovementEffects;

namespace Billing
{
    /// <summary>
    /// Answers purchases and restores half a second of game time after the request, as a store
    /// answers after its own dialog.
    /// </summary>
    public static class AppStore
    {
        /// <summary>
        /// When true, purchases answer paid. Only a test's own call may set it: no host command,
        /// setting or file sets it, so a player here can never get a paid answer.
        /// </summary>
        public static bool AnswerPaid;

        private const float AnswerDelay = 0.5f;

        /// <summary>
        /// Product ids bought while AnswerPaid was true, in memory only; made at the first use, so
        /// that a new start of the game (the tests' reset of the statics) owns nothing.
        /// </summary>
        private static List<string> owned;

        private static List<string> Owned
        {
            get { return owned ?? (owned = new List<string>()); }
        }

        /// <summary>
        /// Answers true (paid) only if AnswerPaid was true when asked; a paid product is kept as
        /// owned.
        /// </summary>
        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = AnswerPaid;
            Timing.CallDelayed(AnswerDelay, () =>
            {
                if (paid && !Owned.Contains(productId))
                {
                    Owned.Add(productId);
                }
                if (onResult != null)
                {
                    onResult(paid);
                }
            });
        }

        /// <summary>
        /// Answers the product ids owned (none unless bought while AnswerPaid was true).
        /// </summary>
        public static void Restore(Action<List<string>> onOwned)
        {
            Timing.CallDelayed(AnswerDelay, () =>
            {
                if (onOwned != null)
                {
                    onOwned(new List<string>(Owned));
                }
            });
        }
    }
}
