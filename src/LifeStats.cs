using System;
using System.Collections.Generic;

/// <summary>
/// A finished life: its final cash and the bonuses bought, stored as JSON locally and online.
/// </summary>
[Serializable]
public class LifeStats
{
    public int FinalCash;
    public List<BonusType> ObjectList;
}
