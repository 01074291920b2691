/// <summary>Wear and protection counters of the attached amplifier, written into the log file.</summary>
public sealed class Tallies : ObservableBase
{
    public int Wear_Count { get; set; }
    public int Short_Protect_Count { get; set; }
    public int DC_Protect_Count { get; set; }
    public int Under_Voltage_Protect_Count { get; set; }
    public int Over_Voltage_Protect_Count { get; set; }
    public int Transformer_Protect_Count { get; set; }
    public int Heatsink_Protect_Count { get; set; }
}
