namespace K2;

// An amplifier that announced itself on the discovery port (DeviceConnection.OnDiscoveryReceived).
public sealed class DiscoveredDevice
{
	public string MacAddress;
	public string IpAddress;
	public string Name;
}
