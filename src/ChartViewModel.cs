/// <summary>The model of ChartWindow's grid: the Device whose data the window shows.</summary>
public sealed class ChartViewModel : ObservableBase
{
    private readonly Device chartData;

    public ChartViewModel(Device chartData)
    {
        this.chartData = chartData;
    }
}
