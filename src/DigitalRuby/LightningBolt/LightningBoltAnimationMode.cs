namespace DigitalRuby.LightningBolt
{
    /// <summary>
    /// Animation mode for path
    /// </summary>
    public enum LightningBoltAnimationMode
    {
        /// <summary>
        /// No animation, enable manual mode to cause the bolt to stay still between manual cause to create bolts
        /// </summary>
        None,

        /// <summary>
        /// Sequence path in a random order
        /// </summary>
        Random,

        /// <summary>
        /// Sequence path in an increasing index order then loop around when it reaches the end
        /// </summary>
        Loop,

        /// <summary>
        /// Sequence path in an increasing index order, then decreasing index order, then repeat
        /// </summary>
        PingPong
    }
}
