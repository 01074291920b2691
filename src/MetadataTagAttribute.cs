/*
 * Empty attribute type that carries the Marker attribute and holds no data.
 */
using System;

[Marker]
internal sealed class MetadataTagAttribute : Attribute
{
	public MetadataTagAttribute()
	{
	}
}
