using System.Resources;

namespace K2.Properties
{
    /// <summary>The program's resource strings by name (the K2.Resources.Resources table, as LocalizedResources reads it).</summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("K2.Resources.Resources", typeof(Resources).Assembly);

        internal static string Meter => resourceManager.GetString("Meter");
    }
}
