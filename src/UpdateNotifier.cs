// Called by FilterResponseCalculator once a crossover has been rebuilt over its points: the summed-response plot also
// multiplies in FilterResponse's crossover responses, so it is recomputed.
internal static class UpdateNotifier
{
	public static void OnCrossoverRebuilt(int points)
	{
		SummedPhaseViewModel.RefreshAll();
	}
}
