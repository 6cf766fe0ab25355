using UnityEngine;

/// <summary>
/// The game's save data, kept in PlayerPrefs so that it survives a restart. The store's multipliers
/// and booster flags are plain values.
/// </summary>
public class _DataManager
{
    static _DataManager instance;

    public static _DataManager Instance
    {
        get
        {
            if (instance == null) { instance = new _DataManager(); }
            return instance;
        }
    }

    public int CurrentLevelNo { get { return PlayerPrefs.GetInt("CurrentLevelNo"); } set { PlayerPrefs.SetInt("CurrentLevelNo", value); } }
    public int CurrentCarNo { get { return PlayerPrefs.GetInt("CurrentCarNo"); } set { PlayerPrefs.SetInt("CurrentCarNo", value); } }
    public int Coins { get { return PlayerPrefs.GetInt("Coins"); } set { PlayerPrefs.SetInt("Coins", value); } }
    public int HighScore { get { return PlayerPrefs.GetInt("HighScore"); } set { PlayerPrefs.SetInt("HighScore", value); } }
    public int LevelsUnlocked { get { return PlayerPrefs.GetInt("LevelsUnlocked"); } set { PlayerPrefs.SetInt("LevelsUnlocked", value); } }
    public int RateUs { get { return PlayerPrefs.GetInt("RateUs"); } set { PlayerPrefs.SetInt("RateUs", value); } }
    public int Total_Bonus_Given { get { return PlayerPrefs.GetInt("Total_Bonus_Given"); } set { PlayerPrefs.SetInt("Total_Bonus_Given", value); } }

    /// <summary>
    /// The remove-ads flag: 1 once ads are removed.
    /// </summary>
    public int CurrentNo { get { return PlayerPrefs.GetInt(_GameManager._RemoveAdPrefs); } set { PlayerPrefs.SetInt(_GameManager._RemoveAdPrefs, value); } }

    /// <summary>
    /// The cars owned, one flag per car; empty until a car is bought.
    /// </summary>
    public bool[] currentPlayer
    {
        get { return System.Array.ConvertAll(PlayerPrefs.GetString("currentPlayer").ToCharArray(), c => c == '1'); }
        set { PlayerPrefs.SetString("currentPlayer", string.Concat(System.Array.ConvertAll(value, b => b ? "1" : "0"))); }
    }

    public bool IS_BONUS_SHOWN(int id)
    {
        return PlayerPrefs.GetInt("BONUS_SHOWN_" + id) == 1;
    }

    public void SET_BONUS_SHOWN(int id)
    {
        PlayerPrefs.SetInt("BONUS_SHOWN_" + id, 1);
    }

    public int Health_Multiplier, Speed_Multiplier, EnemyDamage_Multiplier;
    public bool UseShieldBooster, UseTimeBooster;
}
