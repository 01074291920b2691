/*
 * Polls the HID device list once a second on the dispatcher thread and rebuilds TextViewer from
 * it. With vendorId 0, every device is returned, but only devices whose text contains one of the
 * comma-separated filter entries are listed. Otherwise only devices with that vendor ID are
 * returned and listed. The timer tick discards the returned list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using HidSharp;

public sealed class HidDeviceScanner : ObservableBase
{
    string textViewer;
    DispatcherTimer timer = new DispatcherTimer();
    HidDeviceLoader loader = new HidDeviceLoader();

    public HidDeviceScanner()
    {
        timer.Tick += OnTimerTick;
        timer.Interval = new TimeSpan(0, 0, 0, 1);
        timer.Start();
    }

    void OnTimerTick(object sender, EventArgs e)
    {
        ScanDevices(0);
    }

    public string TextViewer
    {
        get
        {
            return this.textViewer;
        }
        set
        {
            // Each += in ScanDevices passes the whole accumulated text back through this setter,
            // so the replacement reruns and a change notification fires for every appended device.
            this.textViewer = value.Replace(StringTable.Get(913110989), StringTable.Get(913167953));
            this.RaisePropertyChanged(StringTable.Get(913119745));
        }
    }

    public List<HidDevice> ScanDevices(int vendorId)
    {
        var filter = StringTable.Get(913111032);
        var num = 0;
        var allDevices = new List<HidDevice>();
        string[] array;
        var flag = default(bool);
        var array2 = loader.GetDevices().ToArray();
        array = filter.Split(',');
        // The text is cleared first so that it reflects only the current scan.
        TextViewer = string.Empty;
        foreach (var hidDevice in array2)
        {
            flag = false;
            if (vendorId == 0)
            {
                allDevices.Add(hidDevice);
                for (num = 0; num != array.Length; ++num)
                {
                    if (hidDevice.ToString().Contains(array[num]))
                    {
                        flag = true;
                    }
                }

                if (flag)
                {
                    TextViewer += string.Format(StringTable.Get(913111016), hidDevice);
                }
            }
            else if (hidDevice.VendorID == vendorId)
            {
                allDevices.Add(hidDevice);
                TextViewer += string.Format(StringTable.Get(913111016), hidDevice);
            }
        }

        return allDevices;
    }
}
