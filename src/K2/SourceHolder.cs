/*
 * Holds one public, mutable SeriesReferenceHolder field named Source.
 */
namespace K2;

internal sealed class SourceHolder
{
	public SeriesReferenceHolder Source;
}
