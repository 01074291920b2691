using System;
using Microsoft.Win32;

// The feature probed is the system's FIPS algorithm policy; its registry place moved with Windows Vista.
static partial class PlatformCapabilities {
    private static bool IsFeatureSupported() {
        return Environment.OSVersion.Platform == PlatformID.Win32NT;
    }

    private static bool DetectFeature(OperatingSystem operatingSystem) {
        bool vista = operatingSystem.Version.Major >= 6;
        string keyName = vista ? @"System\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy" : @"System\CurrentControlSet\Control\Lsa";
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, false)) {
            object value = key == null ? null : key.GetValue(vista ? "Enabled" : "FIPSAlgorithmPolicy");
            return value is int && (int)value != 0;
        }
    }
}
