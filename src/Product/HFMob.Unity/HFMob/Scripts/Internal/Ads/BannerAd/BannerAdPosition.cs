/*
 * Where a banner sits on screen: the top or the bottom edge.
 */
namespace CALRONOR.Mob.Internal.Ads
{
    public enum BannerAdPosition
    {
        Top,
        Bottom
    }
}
