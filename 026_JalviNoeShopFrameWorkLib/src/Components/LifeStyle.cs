namespace JalviNo.eShop.FrameWorkLib.Components
{
    /// <summary>
    /// How long a registered component lives: one shared instance, or a new one per resolve.
    /// </summary>
    public enum LifeStyle
    {
        Transient,
        Singleton
    }
}
