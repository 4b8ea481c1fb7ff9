namespace XNALibrary.Particles
{
    /// <summary>
    /// Egg.cs imports XNALibrary.Particles but uses nothing from it; this marker only keeps the
    /// namespace in existence.
    /// </summary>
    internal static class ParticlesNamespace
    {
    }
}
