namespace K2;

// One suffix of a type name: Kind 0 array (of Rank), 1 by-ref ("&"), 2 pointer ("*").
internal struct TypeSuffix
{
	public int Kind;
	public int Rank;
}
