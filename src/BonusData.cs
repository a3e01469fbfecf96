/*
 * Holds the remaining time for each timed bonus in static fields shared across scenes, and
 * ResetBonusTimes sets all four to zero.
 */
using UnityEngine;

public static class BonusData
{

    public static float MagnetTime = 0;
    public static float ShieldTime = 0;
    public static float BoosterTime = 0;
    public static float MultiplierTime = 0;

    public static void ResetBonusTimes()
    {
        BonusData.MagnetTime = 0;
        BonusData.ShieldTime = 0;
        BonusData.BoosterTime = 0;
        BonusData.MultiplierTime = 0;

    }

}
