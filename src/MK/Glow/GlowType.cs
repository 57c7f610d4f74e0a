/*
 * Names two glow modes, selective and fullscreen, as an enum.
 */
namespace MK.Glow {
    public enum GlowType
    {
        Selective,
        Fullscreen
    }
}
