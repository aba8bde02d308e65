/// <summary>
/// Every shop bonus, in the order BonusInfoList registers them.
/// </summary>
public enum BonusType
{
    RivalSlow,
    RivalMore,
    RivalHat,
    CoinBig,
    CoinMore,
    CoinRain,
    CoinRiverBigger,
    GPSpeed,
    GPJump,
    GPJetpack,
    SleeplessNight,
    Transhumanism,
    CoinRiverBlue,
    RivalWallet,
    RivalStronger
}
