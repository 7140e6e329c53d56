/*
 * States of premium shop 2; Disabled is the only one defined.
 */
namespace BrataRen.MergeDragons
{
    public enum PremiumShop2State
    {
        Disabled
    }
}
