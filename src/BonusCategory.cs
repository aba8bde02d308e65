/// <summary>
/// The shop column a bonus is listed in.
/// </summary>
public enum BonusCategory
{
    RivalEnhancer,
    PlayerEnhancer,
    CoinEnhancer
}
