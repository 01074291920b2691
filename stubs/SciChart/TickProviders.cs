// Stand-in for SciChart's tick providers (SciChart.Charting.Numerics.TickProviders; SciChart is not served by
// any registry). A tick provider is asked for the major and minor ticks of the axis it is given; K2's own
// providers (LogTickProvider) derive from TickProvider<T>.
using System.Collections.Generic;
using SciChart.Charting.Visuals.Axes;

namespace SciChart.Charting.Numerics.TickProviders
{
	public interface ITickProvider
	{
	}

	public abstract class TickProvider<T> : ITickProvider
	{
		public abstract IList<T> GetMajorTicks(IAxisParams axis);

		public abstract IList<T> GetMinorTicks(IAxisParams axis);
	}
}
