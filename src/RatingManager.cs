/*
 * Decides when to ask the player for a rating. Init counts each session in prefs and reads the
 * rated flag once. ShouldShow needs 2 challenges in the first session and 1 in later ones, at most
 * once per session, and never after the player rates or declines. For example, in the first
 * session it returns true after two IncrementChallengeCount calls.
 */
using UnityEngine;

public static class RatingManager
{
        public const string prefsKeySessions = "RateSessions"; // count sessions where challenge was displayed
        public const string prefsKeyHasRated = "HasRated"; // 1 = app has been rated, not asked again; 2 = user said don't ask again

        private const int firstSessionCountToShow = 2; // count of challenges to show the first time player sees them
        private const int otherSessionsCountToShow = 1; // count of challenges to show on subsequnet sessions

        private static bool initialized = false;
        private static bool hasShownThisSession = false;
        /// <summary>
        /// Read only in Init. Rate and DontEverRate write prefs but leave this field false, so the
        /// change applies from the next session.
        /// </summary>
        private static bool hasRated = false;
        
        private static int sessionChallengeCount;
        private static int sessionCount;

        /// <summary>
        /// The guard ensures the session counter goes up only once per run.
        /// </summary>
        public static void Init() {
                if (! initialized) {
                        Debug.Log ("[Rating] Init");
                        sessionCount = SecurePrefs.GetInt (prefsKeySessions, 0);
                        sessionCount++;
                        SecurePrefs.SetInt (prefsKeySessions, sessionCount);
                        int rated = SecurePrefs.GetInt (prefsKeyHasRated, 0);
                        // Both stored values, 1 (rated) and 2 (declined), stop the prompt.
                        hasRated = (rated >= 1);
                        initialized = true;
                }
        }

        public static bool ShouldShow() {
                // sessionCount is 0 until Init has run, which gives a threshold of 1.
                int threshold = (sessionCount == 1? firstSessionCountToShow : otherSessionsCountToShow);
                Debug.Log ("[Rating] Checking: " + threshold + " vs " + sessionChallengeCount + "; shown this session: " 
                        + hasShownThisSession + "; rated: " + hasRated);
                return (sessionChallengeCount >= threshold && ! hasShownThisSession && ! hasRated);
        }

        public static void IncrementChallengeCount() {
                sessionChallengeCount++;
                Debug.Log ("[Rating] Incrementing challenges: " + sessionChallengeCount);
        }

        public static void HasShown() {
                hasShownThisSession = true;
        }

        public static void DontEverRate() {
                SecurePrefs.SetInt (prefsKeyHasRated, 2);
        }

        public static void Rate() {
                SecurePrefs.SetInt (prefsKeyHasRated, 1);
                Application.OpenURL ("market://details?id=com.zensazo_entertainment.football2014");
        }
}
