using System;

// Marks the types the protector's runtime adds (see MetadataTagAttribute).
[AttributeUsage(AttributeTargets.Class)]
internal sealed class MarkerAttribute : Attribute
{
}
