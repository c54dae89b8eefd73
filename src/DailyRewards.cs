using UnityEngine;
using System;
using System.Globalization;

public class DailyRewards // CONTROLLER FOR THE DAILY REWARS 
{
    private const string LAST_DATE_PREFS_STRING = "daily_rewards.last_date";
    private const string LAST_TIER_PREFS_STRING = "daily_rewards.last_tier";

    /// <summary>
    /// Tiers run from 1 to 7 and wrap back to 1 after 7.
    /// </summary>
    public static int lastTier = 1; // WHAT IS T=LAST TIEEER OF THE REWARD, START INEEX
    public static string lastDate = String.Empty; //THE LAST 

    // INIT THE REWARD SYSTEM
    public static void Init()
    {
        lastTier = SecurePrefs.GetInt(LAST_TIER_PREFS_STRING, 1);
        // With no saved date the default is DateTime.FromBinary(0), so the first check always
        // counts as a missed day and resets the tier to 1.
        lastDate = SecurePrefs.GetString(LAST_DATE_PREFS_STRING, DateTime.FromBinary(0).ToString(CultureInfo.InvariantCulture));
    }

    // RETURN CURRENT DAILY REWARD TIER NUMBER
    public static int GetRewardTier()
    {
		// Dates are stored with ToString and read back with Parse in the invariant culture, so a
		// change of the device's locale reads them the same way.
		if ((DateTime.Now - DateTime.Parse(lastDate, CultureInfo.InvariantCulture)).TotalDays > 0) // CHECK DATES
		{
			// The tier goes up only on the calendar day right after the last claim.
			if (DateTime.Parse(lastDate, CultureInfo.InvariantCulture).AddDays(1).Date == DateTime.Now.Date) // CHEKC THAT NOW IT IS NEXT DAY
			{
				lastTier++; // INCREAES THE TIER AND STORE THIS DATE
				if (lastTier > 7)
					lastTier = 1;

                lastDate = DateTime.Now.ToString(CultureInfo.InvariantCulture); // GET THE LAST TIEM OF THE REWARD


                SecurePrefs.SetString(LAST_DATE_PREFS_STRING, lastDate); // WRITE INTO THE PREFS
                SecurePrefs.SetInt(LAST_TIER_PREFS_STRING, lastTier);
                SecurePrefs.Save();
				return lastTier; // RETURN THE LAST VALUE OF THE REWARD
			}
			else
                if (DateTime.Parse(lastDate, CultureInfo.InvariantCulture).AddDays(1).Date < DateTime.Now.Date) // IF IT IS MORE SO LAST DAY IS MISSED
			{
				lastTier = 1;

                lastDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);

				SecurePrefs.SetString(LAST_DATE_PREFS_STRING, lastDate); // THEN STORE IT
                SecurePrefs.SetInt(LAST_TIER_PREFS_STRING, lastTier);
                SecurePrefs.Save();
				return lastTier;
			}
			else
            {         
                // Same calendar day: nothing is granted or saved.
                return 0;
            }
		}
		else
			{
				return -1;
			}
	
    }
}
