/*
 * Bit values meant to be ORed together. ShowSecretsOnMap and AutoUnlockSwitches are aliases for
 * bits 2 and 8.
 */
using System;

namespace TordeNo
{
    //! Bits of g.progress.getLevelFlags (bought per level).
    [Flags]
    public enum LevelFlags
    {
        HalfDamagePurchased = 1,
        ShowSecretsPurchased = 2,
        DoubleAmmoPurchased = 4,
        AllKeysPurchased = 8,

        ShowSecretsOnMap = ShowSecretsPurchased,
        AutoUnlockSwitches = AllKeysPurchased
    }
}
