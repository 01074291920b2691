// The amplifier models: DeviceLink.ReadSerialNumbers casts the model number (Device.bzt.brz) to it.
// Their names did not survive; the code names none.
public static class FactoryModel
{
    public enum l1lilliIililI
    {
    }
}
