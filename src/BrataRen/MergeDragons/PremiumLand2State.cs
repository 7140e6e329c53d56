/*
 * States of premium land 2; Disabled is the only one defined.
 */
namespace BrataRen.MergeDragons
{
    public enum PremiumLand2State
    {
        Disabled
    }
}
