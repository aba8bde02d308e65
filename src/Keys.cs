/*
 * Holds shared string keys for counters and stored values, such as the skipped-day counter that
 * PlayerController passes to Analytics.AddValue.
 */
using UnityEngine;

public static class Keys
{
	/// <summary>
	/// The two best-value keys end with Application.version, so each build version reads and writes
	/// under its own key and earlier values stay under the old key. The fields are static but not
	/// readonly, so code can reassign them at runtime.
	/// </summary>
	public static string BEST_LIFE = "BEST_LIFE" + Application.version;
	public static string BEST_SCORE = "LIFE_VALUE" + Application.version;
    public static string NB_OF_COINRAINBIGGER_BOUGHT = "NB_OF_COINRAINBIGGER_BOUGHT";
    /// <summary>
    /// The stored key is the string text, not the field name. Several fields below use text that
    /// differs from their names, so renaming a field keeps existing data, but editing a string
    /// points to a new, empty entry.
    /// </summary>
    public static string NB_OF_COINBIG_BOUGHT = "NB_OF_OPPORTUNITIES_BOUGHT";
    public static string NB_OF_COINMORE_BOUGHT = "NB_OF_TICKET_1PERCENT_BOUGHT";
    public static string NB_OF_COINRAIN_BOUGHT = "NB_OF_SILVERY_SHOWER_BOUGHT";
    public static string NB_OF_GPJETPACK_BOUGHT = "NB_OF_GOLDEN_PARACHUTE_BOUGHT";
    public static string NB_OF_GPJUMP_BOUGHT = "NB_OF_FUNDRAISER_BOUGHT";
    public static string NB_OF_GPSPEED_BOUGHT = "NB_OF_CAFFEINE_GLAND_BOUGHT";
    public static string NB_OF_RIVALHAT_BOUGHT = "NB_OF_SOCIAL_LADDER_BOUGHT";
    public static string NB_OF_RIVALMORE_BOUGHT = "NB_OF_SILICON_VALLEY_BOUGHT";
    public static string NB_OF_RIVALSLOW_BOUGHT = "NB_OF_DEMOTIVATOR_BOUGHT";
    public static string NB_OF_NIGHTSHIFT_BOUGHT = "NB_OF_NIGHTSHIFT_BOUGHT";
    public static string NB_OF_TRANSHUMANISM_BOUGHT = "NB_OF_TRANSHUMANISM_BOUGHT";
    public static string NB_OF_RIVALSTRONGER_BOUGHT = "NB_OF_RIVALSTRONGER_BOUGHT";
    public static string NB_OF_RIVALWALLET_BOUGHT = "NB_OF_RIVALWALLET_BOUGHT";
    public static string NB_OF_SKIPPED_DAY = "NUMBER_OF_SKIPPED_DAY";
    public static string NB_OF_GAMES_FINISHED = "NB_OF_GAMES_FINISHED";
    public static string NB_OF_GIVE_UP = "NB_OF_GIVE_UP";
    public static string NB_OF_GAMES_STARTED = "NB_OF_GAMES_STARTED";
    public static string NB_OF_GAMES_CONTINUED = "NB_OF_GAMES_CONTINUED";
    public static string BEST_SALARY_OF_ALL_TIME = "BEST_SALARY_OF_ALL_TIME";
    public static string NB_POPUP_OPENED = "NB_POPUP_OPENED";
    public static string USERNAME = "USERNAME";
    public static string LANG = "LANG";
    public static string TUTO_DISPLAYED = "TUTO_DISPLAYED";
}
