/*
 * Holds one instance of each bonus as a serializable field and indexes those same objects by
 * BonusType in BonusList, which lets callers look up a bonus's sprite and price from a stored
 * BonusType.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BonusInfoList
{
    public RivalSlow RivalSlow = new RivalSlow();

    public RivalMore RivalMore = new RivalMore();

    public RivalHat RivalHat = new RivalHat();

    public CoinBig CoinBig = new CoinBig();

    public CoinMore CoinMore = new CoinMore();

    public CoinRain CoinRain = new CoinRain();

    public CoinRiverBigger CoinRiverBigger = new CoinRiverBigger();

    public GPSpeed GPSpeed = new GPSpeed();

    public GPJump GPJump = new GPJump();

    public GPJetpack GPJetpack = new GPJetpack();

    public SleeplessNight NightShift = new SleeplessNight();

    public Transhumanism Transhumanism = new Transhumanism();

    public CoinRiverBlue CoinRiverBlue = new CoinRiverBlue();

    public RivalWallet RivalWallet = new RivalWallet();

    public RivalStronger RivalStronger = new RivalStronger();

    /// <summary>
    /// This initializer's dictionary is replaced at once by the constructor.
    /// </summary>
    public Dictionary<BonusType, Bonus> BonusList = new Dictionary<BonusType, Bonus>();

    /// <summary>
    /// Each key maps to the very object held in its field, so a change made through the dictionary
    /// shows in the field. Dictionary.Add throws on a repeated key, which keeps each BonusType to
    /// one entry.
    /// </summary>
    public BonusInfoList()
    {
        BonusList = new Dictionary<BonusType, Bonus>();
        BonusList.Add(BonusType.RivalSlow, RivalSlow);
        BonusList.Add(BonusType.RivalMore, RivalMore);
        BonusList.Add(BonusType.RivalHat, RivalHat);
        BonusList.Add(BonusType.CoinBig, CoinBig);
        BonusList.Add(BonusType.CoinMore, CoinMore);
        BonusList.Add(BonusType.CoinRain, CoinRain);
        BonusList.Add(BonusType.CoinRiverBigger, CoinRiverBigger);
        BonusList.Add(BonusType.GPSpeed, GPSpeed);
        BonusList.Add(BonusType.GPJump, GPJump);
        BonusList.Add(BonusType.GPJetpack, GPJetpack);
        // The SleeplessNight key maps to the field named NightShift.
        BonusList.Add(BonusType.SleeplessNight, NightShift);
        BonusList.Add(BonusType.Transhumanism, Transhumanism);
        BonusList.Add(BonusType.CoinRiverBlue, CoinRiverBlue);
        BonusList.Add(BonusType.RivalWallet, RivalWallet);
        BonusList.Add(BonusType.RivalStronger, RivalStronger);
    }
}
