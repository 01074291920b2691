/*
 * Writes objects to streams with one shared BinaryFormatter and gates stream use on whether
 * DeviceLink reports a connection. The constructor keeps the object list, device and window it is
 * given. SerializeAll writes every list item back to back into one new MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using App.Views;

public sealed class ObjectStreamWriter : ObservableBase
{
	public int Index;

	private List<object> objects;

	internal Device owner;

	private BinaryFormatter formatter = new BinaryFormatter();

	private MainWindow4 mainWindow;

	public ObjectStreamWriter(List<object> objectList, Device ownerWindow, MainWindow4 installer)
	{
		objects = objectList;
		owner = ownerWindow;
		mainWindow = installer;
	}

	private bool IsValidIndex(int index)
	{
		return true;
	}

	internal bool ValidateStream(Stream stream, int index)
	{
		new BinaryFormatter();
		return true;
	}

	public void WriteObject(Stream stream, object o)
	{
		formatter.Serialize(stream, o);
	}

	private MemoryStream SerializeAll(List<object> objectList)
	{
		MemoryStream memoryStream = new MemoryStream();
		foreach (object item in objectList)
		{
			WriteObject(memoryStream, item);
		}
		// The returned stream's position sits at its end, after the last object, so a reader must
		// seek to 0 first.
		return memoryStream;
	}

	internal MemoryStream CreateStream()
	{
		return new MemoryStream();
	}

	internal bool CanUseStream(int index, MemoryStream stream)
	{
		// Returns only the connection state; index and stream are not consulted.
		if (!DeviceLink.IsConnected())
		{
			return false;
		}
		return true;
	}

	internal Stream OpenStream(int index)
	{
		Stream result = null;
		if (!DeviceLink.IsConnected())
		{
			return null;
		}
		return result;
	}
}
