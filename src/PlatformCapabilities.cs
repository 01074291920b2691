/*
 * Computes platform flags once, in the static constructor. One flag records whether the OS is
 * Windows NT 6.0 or later. The other records feature availability, probed only when
 * IsFeatureSupported allows it and left false if the probe throws.
 */
using System;

static partial class PlatformCapabilities {
    private readonly static bool isVistaOrLater;
    private readonly static bool featureAvailable;

    static PlatformCapabilities() {
        var operatingSystem = Environment.OSVersion;
        isVistaOrLater = operatingSystem.Platform == PlatformID.Win32NT &&
              operatingSystem.Version >= new Version(6, 0);
        if (IsFeatureSupported()) {
            try {
                featureAvailable = DetectFeature(operatingSystem);
            } catch {
                featureAvailable = false;
            }
        }
    }
}
