using System.Reflection;

/// <summary>Measured values of the attached amplifier, written into the log file.</summary>
public sealed class Measurements : ObservableBase
{
    public double Battery_Voltage { get; set; }
    public double Transformer_Temperature { get; set; }
    public double Heatsink_Temperature { get; set; }
    public double Remote_Percentage { get; set; }

    public string Software_Version
    {
        get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
    }
}
