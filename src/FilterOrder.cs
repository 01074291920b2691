// The slope of a crossover filter; Flat is no filter.
public enum FilterOrder
{
	Flat,
	Db6,
	Db12,
	Db18,
	Db24,
	Db30,
	Db36,
	Db42,
	Db48
}
