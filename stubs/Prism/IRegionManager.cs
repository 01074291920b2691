// Stand-in for Prism.Regions.IRegionManager (Prism, not served by any registry). K2 only passes it along
// (EqualizerViewModel's constructor), so the interface has no members.
namespace Prism.Regions
{
	public interface IRegionManager
	{
	}
}
