/*
 * Keeps the player's saved data in static fields and writes every change straight back to
 * PlayerPrefs. Start seeds default values for missing keys, loads all keys into the statics,
 * resets the daily reward ad count when the day has changed, and finally sets DATA_LOADED. Gold,
 * ads, unlocked arrows, selected arrow and speed stage are stored as strings through Encryption;
 * scores and counters are stored as plain ints, the theme as a plain string, and the two dates as
 * DateTime.ToBinary numbers written as text. The static setters reach PlayerPrefs through
 * thisScript, so they need Start to have run first.
 */
using System;
using UnityEngine;

#pragma warning disable 0618

public class DataStorage : MonoBehaviour
{
    /// <summary>
    /// Kept only in memory: it is not saved, so each launch begins with music on.
    /// </summary>
    public static int MUSIC = 1;
    public static int GOLD, MAX_SCORE, OVERALL_SCORE, GAMES_PLAYED, ADS, RATE_US, ARROW_SPEED_STAGE, REWARD_AD_CLICKS;
    public static string UNLOCKED_ARROWS, SELECTED_ARROW, SELECTED_THEME;
    public static DateTime REWARD_AD_RESET, BONUS_TIME;
    public static bool DATA_LOADED;

    public const string PREFSTAG_GOLD = "aapopthebubbleaa";
    public const string PREFSTAG_MAXSCORE = "bbpopthebubblebb";
    public const string PREFSTAG_OVERALLSCORE = "ccpopthebubblecc";
    public const string PREFSTAG_GAMES_PLAYED = "ddpopthebubbledd";
    public const string PREFSTAG_ADS = "eepopthebubbleee";
    public const string PREFSTAG_RATE_US = "ffpopthebubbleff";
    public const string PREFSTAG_UNLOCKED_ARROWS = "ggpopthebubblegg";
    public const string PREFSTAG_SELECTED_ARROW = "hhpopthebubblehh";
    public const string PREFSTAG_SELECTED_THEME = "iipopthebubbleii";
    public const string PREFSTAG_ARROW_SPEED_STAGE = "jjpopthebubblejj";
    public const string PREFSTAG_REWARD_AD_CLICKS = "kkpopthebubblekk";
    public const string PREFSTAG_REWARD_AD_RESET_DATE = "llpopthebubblell";
    public const string PREFSTAG_BONUS_TIME = "mmpopthebubblemm";

    private Encryption mEncryption;
    /// <summary>
    /// Static setters call the private write helpers through this reference; it is the last
    /// DataStorage whose Start ran, and it is null before any Start, so a setter called earlier
    /// throws a NullReferenceException.
    /// </summary>
    private static DataStorage thisScript;

    /// <summary>
    /// Seeding must come before loading: a missing encrypted key would read back as an empty string
    /// and int.Parse in DecryptInt would throw. The reset check must follow loading because it
    /// reads REWARD_AD_RESET.
    /// </summary>
    private void Start()
    {
        mEncryption = new Encryption();
        thisScript = this;
        CheckFirstAppLaunch();
        LoadDataFromPrefs();
        CheckRewardAdReset();
        DATA_LOADED = true;
    }

    /// <summary>
    /// Writes a default only for keys that do not exist yet, leaving saved progress untouched; each
    /// key's type here (encrypted string, plain int or plain string) must match how
    /// LoadDataFromPrefs reads it back.
    /// </summary>
    private void CheckFirstAppLaunch()
    {
        if (!PlayerPrefs.HasKey(PREFSTAG_GOLD))
        {
            PlayerPrefs.SetString(PREFSTAG_GOLD, mEncryption.EncryptInt(0));
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_MAXSCORE))
        {
            PlayerPrefs.SetInt(PREFSTAG_MAXSCORE, 0);
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_OVERALLSCORE))
        {
            PlayerPrefs.SetInt(PREFSTAG_OVERALLSCORE, 0);
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_GAMES_PLAYED))
        {
            PlayerPrefs.SetInt(PREFSTAG_GAMES_PLAYED, 0);
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_ADS))
        {
            // Ads start at 1, and arrows start with "one" both unlocked and selected.
            PlayerPrefs.SetString(PREFSTAG_ADS, mEncryption.EncryptInt(1));
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_RATE_US))
        {
            PlayerPrefs.SetInt(PREFSTAG_RATE_US, 0);
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_UNLOCKED_ARROWS))
        {
            PlayerPrefs.SetString(PREFSTAG_UNLOCKED_ARROWS, mEncryption.EncryptString("one"));
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_SELECTED_ARROW))
        {
            PlayerPrefs.SetString(PREFSTAG_SELECTED_ARROW, mEncryption.EncryptString("one"));
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_SELECTED_THEME))
        {
            PlayerPrefs.SetString(PREFSTAG_SELECTED_THEME, "land");
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_ARROW_SPEED_STAGE))
        {
            PlayerPrefs.SetString(PREFSTAG_ARROW_SPEED_STAGE, mEncryption.EncryptInt(0));
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_REWARD_AD_CLICKS))
        {
            PlayerPrefs.SetInt(PREFSTAG_REWARD_AD_CLICKS, 0);
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_REWARD_AD_RESET_DATE))
        {
            // ToBinary keeps the DateTime kind, so FromBinary in LoadDataFromPrefs restores the
            // same local time.
            PlayerPrefs.SetString(PREFSTAG_REWARD_AD_RESET_DATE, DateTime.Now.ToBinary().ToString());
        }

        if (!PlayerPrefs.HasKey(PREFSTAG_BONUS_TIME))
        {
            PlayerPrefs.SetString(PREFSTAG_BONUS_TIME, DateTime.Now.ToBinary().ToString());
        }
    }

    private void LoadDataFromPrefs()
    {
        GOLD = mEncryption.DecryptInt(PlayerPrefs.GetString(PREFSTAG_GOLD));
        MAX_SCORE = PlayerPrefs.GetInt(PREFSTAG_MAXSCORE);
        OVERALL_SCORE = PlayerPrefs.GetInt(PREFSTAG_OVERALLSCORE);
        GAMES_PLAYED = PlayerPrefs.GetInt(PREFSTAG_GAMES_PLAYED);
        ADS = mEncryption.DecryptInt(PlayerPrefs.GetString(PREFSTAG_ADS));
        RATE_US = PlayerPrefs.GetInt(PREFSTAG_RATE_US);
        UNLOCKED_ARROWS = mEncryption.DecryptString(PlayerPrefs.GetString(PREFSTAG_UNLOCKED_ARROWS));
        SELECTED_ARROW = mEncryption.DecryptString(PlayerPrefs.GetString(PREFSTAG_SELECTED_ARROW));
        SELECTED_THEME = PlayerPrefs.GetString(PREFSTAG_SELECTED_THEME);
        ARROW_SPEED_STAGE = mEncryption.DecryptInt(PlayerPrefs.GetString(PREFSTAG_ARROW_SPEED_STAGE));
        REWARD_AD_CLICKS = PlayerPrefs.GetInt(PREFSTAG_REWARD_AD_CLICKS);
        // Convert.ToInt64 throws if the stored text is not a whole number.
        Int64 resetDateLong = Convert.ToInt64(PlayerPrefs.GetString(PREFSTAG_REWARD_AD_RESET_DATE));
        REWARD_AD_RESET = DateTime.FromBinary(resetDateLong);
        Int64 bonusDateLong = Convert.ToInt64(PlayerPrefs.GetString(PREFSTAG_BONUS_TIME));
        BONUS_TIME = DateTime.FromBinary(bonusDateLong);
    }
    
    /// <summary>
    /// Compares calendar days as text, so any change of day, even across midnight from 23:59 to
    /// 00:01, clears the clicks and restamps the date; it runs only at Start, so a session spanning
    /// midnight keeps its count until the next launch.
    /// </summary>
    private void CheckRewardAdReset()
    {
        string todaysDate = DateTime.Now.ToString("dd/MM/yyyy");
        string resetDate = REWARD_AD_RESET.ToString("dd/MM/yyyy");

        if (!todaysDate.Equals(resetDate))
        {
            SetRewardAdDate();
            SetAdClicks(0);
        }
    }

    /// <summary>
    /// Every write is followed by Save so a change survives even if the app is killed before
    /// quitting.
    /// </summary>
    private void ChangePrefDataEncrypted(string tag, int newValue)
    {
        PlayerPrefs.SetString(tag, mEncryption.EncryptInt(newValue));
        PlayerPrefs.Save();
    }

    private void ChangePrefDataEncrypted(string tag, string newValue)
    {
        PlayerPrefs.SetString(tag, mEncryption.EncryptString(newValue));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Plain overloads: SetString or SetInt must match the getter used in LoadDataFromPrefs for
    /// that key, or the load reads a default instead.
    /// </summary>
    private void ChangePrefData(string tag, string value)
    {
        PlayerPrefs.SetString(tag, value);
        PlayerPrefs.Save();
    }

    private void ChangePrefData(string tag, int value)
    {
        PlayerPrefs.SetInt(tag, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Changes memory only; nothing is written to PlayerPrefs.
    /// </summary>
    public static void SetMusic(int value)
    {
        MUSIC = value;
    }

    public static void SetGold(int value)
    {      
        GOLD = value;
        thisScript.ChangePrefDataEncrypted(PREFSTAG_GOLD, GOLD);
    }

    public static void SetMaxScore(int value)
    {
        MAX_SCORE = value;
        thisScript.ChangePrefData(PREFSTAG_MAXSCORE, MAX_SCORE);
    }

    public static void SetOverallScore(int value)
    {      
        OVERALL_SCORE = value;
        thisScript.ChangePrefData(PREFSTAG_OVERALLSCORE, OVERALL_SCORE);
    }

    /// <summary>
    /// Increments the static copy and saves it, so the count is correct only after
    /// LoadDataFromPrefs has filled GAMES_PLAYED.
    /// </summary>
    public static void IncreaseGamesPlayed()
    {
        GAMES_PLAYED += 1;
        thisScript.ChangePrefData(PREFSTAG_GAMES_PLAYED, GAMES_PLAYED);
    }

    public static void SetAds(int value)
    {
        ADS = value;
        thisScript.ChangePrefDataEncrypted(PREFSTAG_ADS, ADS);
    }

    public static void AppRated()
    {
        RATE_US = 1;
        thisScript.ChangePrefData(PREFSTAG_RATE_US, RATE_US);
    }

    /// <summary>
    /// Appends with no separator or duplicate check, so unlocking "two" twice after the default
    /// gives "onetwotwo".
    /// </summary>
    public static void UnlockArrow(string value)
    {
        UNLOCKED_ARROWS += value;
        thisScript.ChangePrefDataEncrypted(PREFSTAG_UNLOCKED_ARROWS, UNLOCKED_ARROWS);
    }

    public static void SetSelectedArrow(string value)
    {
        SELECTED_ARROW = value;
        thisScript.ChangePrefDataEncrypted(PREFSTAG_SELECTED_ARROW, SELECTED_ARROW);
    }

    public static void SetSelectedTheme(string value)
    {
        SELECTED_THEME = value;
        thisScript.ChangePrefData(PREFSTAG_SELECTED_THEME, SELECTED_THEME);
    }

    /// <summary>
    /// No upper bound here; the stage indexes the seven-entry arrow arrays in StaticData.
    /// </summary>
    public static void UpgradeArrowSpeedStage()
    {
        ARROW_SPEED_STAGE += 1;
        thisScript.ChangePrefDataEncrypted(PREFSTAG_ARROW_SPEED_STAGE, ARROW_SPEED_STAGE);
    }

    public static void SetAdClicks(int value)
    {
        REWARD_AD_CLICKS = value;
        thisScript.ChangePrefData(PREFSTAG_REWARD_AD_CLICKS, REWARD_AD_CLICKS);
    }

    /// <summary>
    /// Both date setters store the raw ToBinary number without Encryption, in the same format
    /// CheckFirstAppLaunch seeds.
    /// </summary>
    public static void SetRewardAdDate()
    {
        REWARD_AD_RESET = DateTime.Now;
        PlayerPrefs.SetString(PREFSTAG_REWARD_AD_RESET_DATE, REWARD_AD_RESET.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public static void SetBonusTime()
    {
        BONUS_TIME = DateTime.Now;
        PlayerPrefs.SetString(PREFSTAG_BONUS_TIME, BONUS_TIME.ToBinary().ToString());
        PlayerPrefs.Save();
    }
}
