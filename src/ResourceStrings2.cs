using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.Globalization;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
internal sealed class ResourceStrings2
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal ResourceStrings2()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static ResourceManager ResourceManagerInstance()
    {
        if (resourceMan == null)
        {
            ResourceManager resourceManager = new ResourceManager("K2.ResourceStrings2", typeof(ResourceStrings2).Assembly);
            resourceMan = resourceManager;
        }
        return resourceMan;
    }

    internal static string GetString01()
    {
        return ResourceManagerInstance().GetString("String01", resourceCulture);
    }

    internal static string GetString11()
    {
        return ResourceManagerInstance().GetString("String11", resourceCulture);
    }

    internal static string GetString12()
    {
        return ResourceManagerInstance().GetString("String12", resourceCulture);
    }

    internal static string GetString13()
    {
        return ResourceManagerInstance().GetString("String13", resourceCulture);
    }

    internal static string GetString14()
    {
        return ResourceManagerInstance().GetString("String14", resourceCulture);
    }

    internal static string GetString27()
    {
        return ResourceManagerInstance().GetString("String27", resourceCulture);
    }

    internal static string GetString32()
    {
        return ResourceManagerInstance().GetString("String32", resourceCulture);
    }

    internal static string GetString33()
    {
        return ResourceManagerInstance().GetString("String33", resourceCulture);
    }

    internal static string GetString40()
    {
        return ResourceManagerInstance().GetString("String40", resourceCulture);
    }

    internal static string GetString66()
    {
        return ResourceManagerInstance().GetString("String66", resourceCulture);
    }

    internal static string GetString68()
    {
        return ResourceManagerInstance().GetString("String68", resourceCulture);
    }

    internal static string GetString73()
    {
        return ResourceManagerInstance().GetString("String73", resourceCulture);
    }

    internal static string GetString74()
    {
        return ResourceManagerInstance().GetString("String74", resourceCulture);
    }

    internal static string GetString75()
    {
        return ResourceManagerInstance().GetString("String75", resourceCulture);
    }

    internal static string GetString84()
    {
        return ResourceManagerInstance().GetString("String84", resourceCulture);
    }

    internal static string GetString93()
    {
        return ResourceManagerInstance().GetString("String93", resourceCulture);
    }
}
