/*
 * Kinds of ad provider; Default is the only value.
 */
namespace CALRONOR.Mob.Internal.Ads
{
    public enum ProviderType
    {
        Default
    }
}
