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

    internal static string PresetLoadQuestion()
    {
        return ResourceManagerInstance().GetString("PresetLoadQuestion", resourceCulture);
    }

    internal static string DiscoveryToolTip()
    {
        return ResourceManagerInstance().GetString("DiscoveryToolTip", resourceCulture);
    }

    internal static string NameToolTip()
    {
        return ResourceManagerInstance().GetString("NameToolTip", resourceCulture);
    }

    internal static string TransferToolTip()
    {
        return ResourceManagerInstance().GetString("TransferToolTip", resourceCulture);
    }

    internal static string UploadToolTip()
    {
        return ResourceManagerInstance().GetString("UploadToolTip", resourceCulture);
    }

    internal static string PresetChange()
    {
        return ResourceManagerInstance().GetString("PresetChange", resourceCulture);
    }

    internal static string ResetFrequenciesQuestion()
    {
        return ResourceManagerInstance().GetString("ResetFrequenciesQuestion", resourceCulture);
    }

    internal static string ResetQQuestion()
    {
        return ResourceManagerInstance().GetString("ResetQQuestion", resourceCulture);
    }

    internal static string AutoTuneQuestion()
    {
        return ResourceManagerInstance().GetString("AutoTuneQuestion", resourceCulture);
    }

    internal static string Error()
    {
        return ResourceManagerInstance().GetString("Error", resourceCulture);
    }

    internal static string OpenBluetoothSettingsTitle()
    {
        return ResourceManagerInstance().GetString("OpenBluetoothSettingsTitle", resourceCulture);
    }

    internal static string DeviceSection()
    {
        return ResourceManagerInstance().GetString("DeviceSection", resourceCulture);
    }

    internal static string MeasurementsSection()
    {
        return ResourceManagerInstance().GetString("MeasurementsSection", resourceCulture);
    }

    internal static string ProtectionCountersSection()
    {
        return ResourceManagerInstance().GetString("ProtectionCountersSection", resourceCulture);
    }

    internal static string Warning()
    {
        return ResourceManagerInstance().GetString("Warning", resourceCulture);
    }

    internal static string NoAmplifierConnected()
    {
        return ResourceManagerInstance().GetString("NoAmplifierConnected", resourceCulture);
    }
}
