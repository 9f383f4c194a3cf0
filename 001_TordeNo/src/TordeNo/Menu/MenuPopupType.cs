/*
 * The kinds of popup a MenuPopups is created with; MenuCities uses two of them.
 */
namespace TordeNo.Menu
{
    public enum MenuPopupType
    {
        InAppPurchaseMoney,
        TotalScore,
        MoreStarsNeeded,
        LevelNotDoneYet,
        PlayTombstone,
        OnlineTemporal,
        RateUs,
        CashLoginBonus,
        History0,
        UpDownRequest
    }
}
