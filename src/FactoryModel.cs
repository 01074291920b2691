// The amplifier models: DeviceLink.ReadSerialNumbers casts the model number (Device.bzt.brz) to it.
public static class FactoryModel
{
    public enum l1lilliIililI
    {
    }
}
