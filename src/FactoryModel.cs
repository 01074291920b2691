// The amplifier models: DeviceLink.ReadSerialNumbers casts the model number (Device.FactoryOptions.Model) to it.
public static class FactoryModel
{
    public enum Model
    {
    }
}
