/*
 * Which in-game menu screen or popup is open; NoMenu shares value 0 with None.
 */
namespace TordeNo
{
    public enum IngameMenuType
    {
        None,
        MainMenu,
        Shop,
        Map,
        SpecialShop,
        ReportMode,
        OnlineEndGame,
        NoMenu = None
    }

    public enum IngameMenuPopupType
    {
        None,
        ConvertCash,
        FullHealth,
        FullArmor,
        InAppPurchase,
        NoMoney
    }
}
