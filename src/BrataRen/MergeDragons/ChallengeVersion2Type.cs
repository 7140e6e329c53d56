/*
 * Types of the second challenge version; only DisabledGeneral is defined.
 */
namespace BrataRen.MergeDragons
{
    public enum ChallengeVersion2Type
    {
        DisabledGeneral
    }
}
