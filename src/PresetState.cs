// The preset the amplifier runs; DeviceLink.ConfirmPresetChange sets it and shows it beside the new one.
public static class PresetState
{
    public static int Current;
}
