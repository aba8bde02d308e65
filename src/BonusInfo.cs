/*
 * Defines the store's bonus catalogue. Each Bonus subclass constructor sets a sprite, type,
 * category, fallback price and localization term keys, and its applyEffect changes the static
 * GameManager stats. BonusInfo is a component that holds only a BonusType and looks up the
 * matching Bonus in GameManager.BonusInfoList on every read. Price is resolved lazily: the first
 * read tries to parse a localized term as an integer and otherwise keeps the constructor value.
 * The store panels read these objects to list, price and buy bonuses, and call applyEffect once
 * per purchase.
 */
using I2.Loc;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds localization term keys rather than display text. name, description and effectDescription
/// are passed to Localize.SetTerm, while price names a term whose translation Bonus.Price parses as
/// a number.
/// </summary>
public class ItemDescription
{

	public string name;
	public string effectDescription;
	public string description;
	public string price;
}

/// <summary>
/// Stores only a BonusType, so components with the same type resolve to the same entry in the bonus
/// list.
/// </summary>
public class BonusInfo : MonoBehaviour {

    public BonusType bonusType;

    public Bonus currentBonus
    {
        get
        {
            // Read on every access with no caching, so it always reflects what the list holds at
            // that moment.
            return GameManager.BonusInfoList.BonusList[bonusType];
        }
    }
}

/// <summary>
/// Subclass constructors must set descriptions.price before anything reads Price, because the first
/// read fixes the price for the life of the instance.
/// </summary>
public abstract class Bonus {
    public Sprite sprite;
    public ItemDescription descriptions = new ItemDescription();
    public BonusType BonusType;
    public BonusCategory Category;
    /// <summary>
    /// Fallback set by the constructor; the parsed localized value replaces it on the first
    /// successful read.
    /// </summary>
    protected int embedded_price = 0;
    /// <summary>
    /// Becomes true after the first read whether or not parsing succeeded, so the localization
    /// lookup runs at most once per instance.
    /// </summary>
    private bool m_alternativePriceChecked = false;

    /// <summary>
    /// The conditional binds looser than the concatenation, so debug builds use plain "DEVPrices",
    /// while other builds append the application version before terms such as "/RivalSlow_Price".
    /// </summary>
    protected static string PricePrefix = Debug.isDebugBuild ? "DEVPrices" : "Prices" + Application.version;

    public int Price
    {
        get
        {
            if (!m_alternativePriceChecked)
            {
                // int.Parse with default styles accepts "75000" but rejects group separators, so a
                // translation of "75,000" fails and the fallback is kept.
                var priceFromOnline = LocalizationManager.GetTranslation(descriptions.price);
                try
                {
                    embedded_price = int.Parse(priceFromOnline);
                }
                catch (Exception)
                {
                    // A null or empty result also throws inside the try, so every failure is only
                    // logged and embedded_price keeps its constructor value.
                    Debug.Log($"Price from online failed ({descriptions.price}) => {priceFromOnline}");
                }
                m_alternativePriceChecked = true;
            }
            return embedded_price;
        }
        // A value written after the first read is returned as is, because the lookup is never
        // repeated.
        protected set
        {
            embedded_price = value;
        }
    }
    /// <summary>
    /// Mutates shared GameManager state, and additive effects stack if called twice. The store
    /// calls it once per bonus, after recording the purchase.
    /// </summary>
    public abstract void applyEffect();
}

/* EnemyEnhancer */

public class RivalSlow : Bonus{
	/// <summary>
	/// Every bonus constructor has this shape. The Price assignment only stores the fallback, and
	/// the description keys point into the Bonus/ and price-prefix term namespaces read by the
	/// store panels.
	/// </summary>
	public RivalSlow()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_rival_slow");
	    BonusType = global::BonusType.RivalSlow;
	    Category = BonusCategory.RivalEnhancer;
		Price = 75000;
	    descriptions.price = PricePrefix + "/RivalSlow_Price";
	    descriptions.name = "Bonus/RivalSlow_Name";
	    descriptions.description = "Bonus/RivalSlow_Description";
	    descriptions.effectDescription = "Bonus/RivalSlow_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_RIVALSLOW_BOUGHT, 1);
        // Additive: each application lowers enemy speed by 0.8 from its current value and raises
        // the kill multiplier by one, so a speed of 3 becomes 2.2.
        GameManager.EnemyStats.speed -= 0.8f;
		GameManager.EnemyStats.enemyKillMultiplier++;
	}
}


/* PlayerEnhancer */

public class SleeplessNight : Bonus{
	public SleeplessNight()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_gp_sleeplessnight");
	    BonusType = global::BonusType.SleeplessNight;
	    Category = BonusCategory.PlayerEnhancer;
	    Price = 75000;
	    descriptions.price = PricePrefix + "/NightShift_Price";
	    descriptions.name = "Bonus/NightShift_Name";
	    descriptions.description = "Bonus/NightShift_Description";
	    descriptions.effectDescription = "Bonus/NightShift_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_NIGHTSHIFT_BOUGHT, 1);
        GameManager.PlayerInfo.levelDuration += 10f;
	}
}

public class Transhumanism : Bonus
{
    public Transhumanism()
    {
        sprite = Resources.Load<Sprite>("Graphics/Store/item_gp_transhumanism");
        BonusType = global::BonusType.Transhumanism;
        Category = BonusCategory.PlayerEnhancer;
        Price = 1200000;
        descriptions.price = PricePrefix + "/Transhumanism_Price";
        descriptions.name = "Bonus/Transhumanism_Name";
        descriptions.description = "Bonus/Transhumanism_Description";
        descriptions.effectDescription = "Bonus/Transhumanism_Effect";
    }

    public override void applyEffect()
    {
        Analytics.Instance.AddValue(Keys.NB_OF_TRANSHUMANISM_BOUGHT, 1);
        // SalarySummary compares currentAge against lifeDuration to decide when only the finish
        // button is shown.
        GameManager.PlayerInfo.lifeDuration += 10;
    }
}

/* EnemyEnhancer */

public class RivalHat : Bonus{
	public RivalHat()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_rival_hat");
	    BonusType = global::BonusType.RivalHat;
	    Category = BonusCategory.RivalEnhancer;
	    Price = 125000;
	    descriptions.price = PricePrefix + "/RivalHat_Price";
	    descriptions.name = "Bonus/RivalHat_Name";
	    descriptions.description = "Bonus/RivalHat_Description";
	    descriptions.effectDescription = "Bonus/RivalHat_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_RIVALHAT_BOUGHT, 1);
        // Assigns rather than adds, so the value is 1 however many times this runs.
        GameManager.EnemyStats.bounceForceBonus = 1;
	}
}

/* PlayerEnhancer */

public class GPSpeed : Bonus {
	public GPSpeed()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_gp_vitesse");
	    BonusType = global::BonusType.GPSpeed;
	    Category = BonusCategory.PlayerEnhancer;
	    Price = 125000;
	    descriptions.price = PricePrefix + "/GPSpeed_Price";
	    descriptions.name = "Bonus/GPSpeed_Name";
	    descriptions.description = "Bonus/GPSpeed_Description";
	    descriptions.effectDescription = "Bonus/GPSpeed_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_GPSPEED_BOUGHT, 1);
        // Sets a fixed speed of 4 instead of adding to the current value.
        GameManager.PlayerStats.speed = 4f;
	}
}

/* EnemyEnhancer */

public class RivalMore : Bonus{
	public RivalMore()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_rival_more");
	    BonusType = global::BonusType.RivalMore;
	    Category = BonusCategory.RivalEnhancer;
	    Price = 300000;
	    descriptions.price = PricePrefix + "/RivalMore_Price";
	    descriptions.name = "Bonus/RivalMore_Name";
	    descriptions.description = "Bonus/RivalMore_Description";
	    descriptions.effectDescription = "Bonus/RivalMore_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_RIVALMORE_BOUGHT, 1);
        GameManager.EnemyStats.spawnRate = 2;
	}
}

public class RivalStronger : Bonus{
	public RivalStronger()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_rival_stronger");
	    BonusType = global::BonusType.RivalStronger;
	    Category = BonusCategory.RivalEnhancer;
	    Price = 300000;
	    descriptions.price = PricePrefix + "/RivalStronger_Price";
	    descriptions.name = "Bonus/RivalStronger_Name";
	    descriptions.description = "Bonus/RivalStronger_Description";
	    descriptions.effectDescription = "Bonus/RivalStronger_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_RIVALSTRONGER_BOUGHT, 1);
        GameManager.EnemyStats.enemyHP++;
	}
}

public class RivalWallet : Bonus{
	public RivalWallet()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_rival_wallet");
	    BonusType = global::BonusType.RivalWallet;
	    Category = BonusCategory.RivalEnhancer;
	    Price = 300000;
	    descriptions.price = PricePrefix + "/RivalWallet_Price";
	    descriptions.name = "Bonus/RivalWallet_Name";
	    descriptions.description = "Bonus/RivalWallet_Description";
	    descriptions.effectDescription = "Bonus/RivalWallet_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_RIVALWALLET_BOUGHT, 1);
        GameManager.EnemyStats.walletCapacity += int.MaxValue;
	}
}
/* CoinEnhancer */

public class CoinBig : Bonus{
	public CoinBig()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_coin_big");
	    BonusType = global::BonusType.CoinBig;
	    Category = BonusCategory.CoinEnhancer;
	    Price = 300000;
	    descriptions.price = PricePrefix + "/CoinBig_Price";
	    descriptions.name = "Bonus/CoinBig_Name";
	    descriptions.description = "Bonus/CoinBig_Description";
	    descriptions.effectDescription = "Bonus/CoinBig_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_COINBIG_BOUGHT, 1);
        // Several bonuses add to bigCoinRate (CoinBig 35, GPJump 15, GPJetpack 20, CoinMore 15),
        // so owning all four adds 85 to the base value.
        GameManager.CoinStats.bigCoinRate += 35;
	}
}

/* PlayerEnhancer */

public class GPJump : Bonus {
	public GPJump()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_gp_sautX2");
	    BonusType = global::BonusType.GPJump;
	    Category = BonusCategory.PlayerEnhancer;
	    Price = 300000;
	    descriptions.price = PricePrefix + "/GPJump_Price";
	    descriptions.name = "Bonus/GPJump_Name";
	    descriptions.description = "Bonus/GPJump_Description";
	    descriptions.effectDescription = "Bonus/GPJump_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_GPJUMP_BOUGHT, 1);
        GameManager.CoinStats.bigCoinRate += 15;
	}
}

/* CoinEnhancer */

public class CoinRiverBigger : Bonus{
	public CoinRiverBigger()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_coin_riverbigger");
	    BonusType = global::BonusType.CoinRiverBigger;
	    Category = BonusCategory.CoinEnhancer;
	    Price = 160000;
	    descriptions.price = PricePrefix + "/CoinRiverBigger_Price";
	    descriptions.name = "Bonus/CoinRiverBigger_Name";
	    descriptions.description = "Bonus/CoinRiverBigger_Description";
        descriptions.effectDescription = "Bonus/CoinRiverBigger_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_COINRAINBIGGER_BOUGHT, 1);
        // Raises riverLevel to at least 2 and never lowers it. A level of 3 from CoinRiverBlue
        // stays 3, while 0 or 1 becomes 2.
        if (GameManager.CoinStats.riverLevel < 2)
		{
			GameManager.CoinStats.riverLevel=2;
		}
        GameManager.CoinStats.specialCoinNumber++;
        GameManager.CoinStats.specialCoinRainWaves++;
	}
}

public class CoinRiverBlue : Bonus
{
    public CoinRiverBlue()
    {
        sprite = Resources.Load<Sprite>("Graphics/Store/item_coin_riverblue");
        BonusType = global::BonusType.CoinRiverBlue;
        Category = BonusCategory.CoinEnhancer;
        Price = 300000;
        descriptions.price = PricePrefix + "/CoinRiverBlue_Price";
        descriptions.name = "Bonus/CoinRiverBlue_Name";
        descriptions.description = "Bonus/CoinRiverBlue_Description";
        descriptions.effectDescription = "Bonus/CoinRiverBlue_Effect";
    }

    public override void applyEffect()
    {
        Analytics.Instance.AddValue(Keys.NB_OF_COINRAINBIGGER_BOUGHT, 1);
        // Same floor rule with 3, so buying both river bonuses in either order leaves riverLevel
        // at 3. Their increments add up to 3 special coins and 3 waves.
        if (GameManager.CoinStats.riverLevel < 3)
        {
            GameManager.CoinStats.riverLevel = 3;
        }

        GameManager.CoinStats.specialCoinNumber += 2;
        GameManager.CoinStats.specialCoinRainWaves += 2;
    }
}

public class CoinRain : Bonus{
	public CoinRain()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_coin_rain");
	    BonusType = global::BonusType.CoinRain;
	    Category = BonusCategory.CoinEnhancer;
	    Price = 600000;
	    descriptions.price = PricePrefix + "/CoinRain_Price";
	    descriptions.name = "Bonus/CoinRain_Name";
	    descriptions.description = "Bonus/CoinRain_Description";
	    descriptions.effectDescription = "Bonus/CoinRain_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_COINRAIN_BOUGHT, 1);
        // With CoinRain and both river bonuses applied, specialCoinNumber grows by 9 and
        // specialCoinRainWaves by 6 over their base values.
        GameManager.CoinStats.specialCoinNumber += 6;
        GameManager.CoinStats.specialCoinRainWaves += 3;
	}
}

/* PlayerEnhancer */

public class GPJetpack : Bonus {
	public GPJetpack()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_gp_jetpack");
	    BonusType = global::BonusType.GPJetpack;
	    Category = BonusCategory.PlayerEnhancer;
	    Price = 600000;
	    descriptions.price = PricePrefix + "/GPJetpack_Price";
	    descriptions.name = "Bonus/GPJetpack_Name";
	    descriptions.description = "Bonus/GPJetpack_Description";
	    descriptions.effectDescription = "Bonus/GPJetpack_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_GPJETPACK_BOUGHT, 1);
        GameManager.CoinStats.bigCoinRate += 20;
	}
}

/* CoinEnhancer */

public class CoinMore : Bonus {
	public CoinMore()
	{
        sprite = Resources.Load<Sprite>("Graphics/Store/item_coin_more");
	    BonusType = global::BonusType.CoinMore;
	    Category = BonusCategory.CoinEnhancer;
	    Price = 1200000;
	    descriptions.price = PricePrefix + "/CoinMore_Price";
	    descriptions.name = "Bonus/CoinMore_Name";
	    descriptions.description = "Bonus/CoinMore_Description";
	    descriptions.effectDescription = "Bonus/CoinMore_Effect";
	}

	public override void applyEffect()
	{
        Analytics.Instance.AddValue(Keys.NB_OF_COINMORE_BOUGHT, 1);

        // The multiplier is assigned, so it is 2 after purchase whatever it was before; only the
        // bigCoinRate part adds.
        GameManager.CoinStats.coinMultiplier = 2;
        GameManager.CoinStats.bigCoinRate += 15;
	}
}
