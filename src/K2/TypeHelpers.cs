/*
 * Reflection helpers that split a type into its innermost element and a stack of array, by-ref and
 * pointer suffixes. They can also parse the same suffixes from a type name, rebuild a type from
 * them, and map types to small integer ids. GetSuffixes and ParseSuffixes both push the outermost
 * suffix first, so ApplySuffixes, popping, applies the innermost first. Applying GetSuffixes(t) to
 * GetInnermostElementType(t) therefore gives back t.
 */
using System.Collections.Generic;

namespace K2;

internal static class TypeHelpers
{
	public static readonly System.Type ObjectType = typeof(object);
	public static readonly System.Type ValueBaseType = typeof(System.ValueType);
	public static readonly System.Type EnumType = typeof(System.Enum);
	public static readonly System.Type NullableDefinition = typeof(System.Nullable<>);
	public static readonly System.Type VoidType = typeof(void);
	public static readonly System.Reflection.Assembly DefiningAssembly = typeof(TypeHelpers).Assembly;

	/// <summary>
	/// Open definitions are excluded, since Nullable&lt;&gt; itself would otherwise match its own
	/// definition.
	/// </summary>
	public static bool IsNullable(System.Type type) => type.IsGenericType && !type.IsGenericTypeDefinition && (object)type.GetGenericTypeDefinition() == (object)NullableDefinition;

	public static System.Type GetInnermostElementType(System.Type type)
	{
		while (type.HasElementType)
		{
			type = type.GetElementType();
		}
		return type;
	}

	/// <summary>
	/// Strips one level only, and only from by-ref or pointer types; arrays are returned unchanged.
	/// </summary>
	public static System.Type GetNonArrayElementType(System.Type type)
	{
		if (type.HasElementType && !type.IsArray)
		{
			type = type.GetElementType();
		}
		return type;
	}

	/// <summary>
	/// Kind 0 is an array with its rank, 1 is by-ref and 2 is pointer. For example, int[]&amp;
	/// pushes Kind 1 and then Kind 0 with rank 1, so popping builds int[] before int[]&amp;.
	/// </summary>
	public static Stack<TypeSuffix> GetSuffixes(System.Type type)
	{
		Stack<TypeSuffix> suffixes = new();
		System.Type current = type;
		while (true)
		{
			if (current.IsArray)
			{
				suffixes.Push(new TypeSuffix { Kind = 0, Rank = current.GetArrayRank() });
			}
			else if (current.IsByRef)
			{
				suffixes.Push(new TypeSuffix { Kind = 1 });
			}
			else
			{
				if (!current.IsPointer)
				{
					break;
				}
				suffixes.Push(new TypeSuffix { Kind = 2 });
			}
			current = current.GetElementType();
		}
		return suffixes;
	}

	/// <summary>
	/// Strips suffixes from the end of the name, pushing each one as it is found. The two
	/// one-character endings give by-ref and pointer, and the two-character ending gives a rank-1
	/// array.
	/// </summary>
	public static Stack<TypeSuffix> ParseSuffixes(string typeName)
	{
		string name = typeName;
		int position;
		Stack<TypeSuffix> suffixes = new();
		while (true)
		{
			if (name.EndsWith(StringTable.Get(913172097), System.StringComparison.Ordinal))
			{
				suffixes.Push(new TypeSuffix { Kind = 1 });
				name = name.Substring(0, name.Length - 1);
			}
			else if (name.EndsWith(StringTable.Get(913172105), System.StringComparison.Ordinal))
			{
				suffixes.Push(new TypeSuffix { Kind = 2 });
				name = name.Substring(0, name.Length - 1);
			}
			else if (name.EndsWith(StringTable.Get(913172145), System.StringComparison.Ordinal))
			{
				suffixes.Push(new TypeSuffix { Kind = 0, Rank = 1 });
				name = name.Substring(0, name.Length - 2);
			}
			else
			{
				if (!name.EndsWith(StringTable.Get(913172134), System.StringComparison.Ordinal))
				{
					break;
				}
				// Scans left from the character before the last: each ',' raises the rank, so two
				// commas give rank 3, and '[' ends the scan. Any other character, or a missing
				// '[', throws.
				int rank = 1;
				int start = -1;
				for (position = name.Length - 2; position >= 0; position--)
				{
					switch (name[position])
					{
						case ',':
							{
								rank++;
								break;
							}
						case '[':
							{
								start = position;
								position = -1;
								break;
							}
						default:
							{
								throw new System.InvalidOperationException(StringTable.Get(913172143));
							}
					}
				}
				if (start < 0)
				{
					throw new System.InvalidOperationException(StringTable.Get(913172177));
				}
				name = name.Substring(0, start);
				suffixes.Push(new TypeSuffix { Kind = 0, Rank = rank });
			}
		}
		return suffixes;
	}

	public static System.Type ApplySuffixes(System.Type type, Stack<TypeSuffix> suffixes)
	{
		System.Type result = type;
		while (suffixes.Count > 0)
		{
			TypeSuffix suffix = suffixes.Pop();
			switch (suffix.Kind)
			{
				case 0:
					{
						// Rank 1 uses MakeArrayType() because MakeArrayType(1) yields a
						// multidimensional array type of rank 1 rather than a vector.
						if (suffix.Rank == 1)
						{
							result = result.MakeArrayType();
						}
						else
						{
							result = result.MakeArrayType(suffix.Rank);
						}
						break;
					}
				case 1:
					{
						result = result.MakeByRefType();
						break;
					}
				case 2:
					{
						result = result.MakePointerType();
						break;
					}
			}
		}
		return result;
	}

	/// <summary>
	/// Known primitives, object and string take their ids from the table. Otherwise arrays give 5,
	/// enums 10, Nullable&lt;T&gt; 0, other value types 25, and everything else 16.
	/// </summary>
	public static int GetTypeId(System.Type type)
	{
		int id;
		if (TypeHelpers.TypeIdTable.Table.TryGetValue(type, out id))
		{
			return id;
		}
		if (type.IsArray)
		{
			return 5;
		}
		if (type.IsValueType)
		{
			if (type.IsSubclassOf(EnumType))
			{
				return 10;
			}
			if (IsNullable(type))
			{
				return 0;
			}
			return 25;
		}
		return 16;
	}

	#region TypeCodes

	private static class TypeIdTable
	{
		public static readonly Dictionary<System.Type, int> Table = new()
		{
			{ typeof(object), 7 },
			{ typeof(byte), 23 },
			{ typeof(sbyte), 18 },
			{ typeof(short), 20 },
			{ typeof(int), 15 },
			{ typeof(long), 26 },
			{ typeof(ushort), 9 },
			{ typeof(uint), 21 },
			{ typeof(ulong), 17 },
			{ typeof(nint), 22 },
			{ typeof(nuint), 14 },
			{ typeof(float), 24 },
			{ typeof(double), 11 },
			{ typeof(bool), 19 },
			{ typeof(char), 4 },
			{ typeof(string), 2 }
		};
	}

	#endregion

}
