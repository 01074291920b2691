/// <summary>The model of ChartWindow's grid: the Device whose data the window shows.</summary>
public sealed class ChartViewModel : ObservableBase
{
    private readonly ChartData chartData;

    public ChartViewModel(ChartData chartData)
    {
        this.chartData = chartData;
    }
}
