namespace CreativeSpore.SuperTilemapEditor
{
    /// <summary>
    /// Flipbook blend modes
    /// </summary>
    public enum eBlendMode
    {
        /// <summary>
        /// None is -1, so AlphaBlending gets 0 and is the default.
        /// </summary>
        None = -1,
        AlphaBlending,
        Additive,
        Subtractive,
        Multiply,
        Divide
    }
}
