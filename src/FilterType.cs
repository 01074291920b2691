// The type of an EQ band. The byte value goes to the DSP in the band frames and the int value into the preset file;
// the first five index EqualizerViewModel3's filter-type list (PEQ, AP2, AP1, LS, HS).
public enum FilterType
{
	filter_type_parametric,
	filter_type_2nd_all_pass,
	filter_type_1st_all_pass,
	filter_type_low_shelf,
	filter_type_high_shelf,
	filter_type_low_pass,
	filter_type_high_pass,
	filter_type_bypass
}
