using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.Globalization;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
internal sealed class ResourceStrings
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal ResourceStrings()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static ResourceManager ResourceManagerInstance()
    {
        if (resourceMan == null)
        {
            ResourceManager resourceManager = new ResourceManager(StringTable.Get(913127351), typeof(ResourceStrings).Assembly);
            resourceMan = resourceManager;
        }
        return resourceMan;
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }
    internal static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static string GetString2()
    {
        return ResourceManagerInstance().GetString(StringTable.Get(913127354), resourceCulture);
    }
}
