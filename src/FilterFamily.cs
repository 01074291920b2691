// The alignment of a crossover filter. The families up to LP_Bisel take their sections from CoefficientTables;
// BPF and Knee are single second-order sections with their own Q.
public enum FilterFamily
{
	LP_Butterworth,
	LP_Linkwitz_Riley,
	LP_Bisel,
	BPF,
	Knee
}
