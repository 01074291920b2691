/*
 * Holds a single value-type value, or null, under serializer code 25, and turns away any reference
 * type in its constructor and SetValue. CopyFrom takes the source's target type and value
 * according to the source's code. For another holder of the same composite type it copies the
 * fields into the existing boxed object instead of replacing it.
 */
using System;
using K2;
using System.Collections.Generic;

internal sealed class ValueHolder : ValueSerializer
{
	private object key;

	public ValueHolder(object key) : base(25)
	{
		if (key != null && !(key is ValueType))
		{
			throw new ArgumentException();
		}

		this.key = key;
	}

	public object GetValue()
	{
		return key;
	}


	public void SetValue(object key)
	{
        if (key != null && !(key is ValueType))
        {
            throw new ArgumentException();
        }
        this.key = key;
	}

	public override object BoxedValue
	{
		get { return this.GetValue(); }
		set { this.SetValue(value); }
	}

    private static bool ImplementsEquals(Type T)
    {
        // Returns false only for the System generic types Nullable`1 and Comparer`1; for these the
        // field copy in CopyFrom is skipped.
        if (T.IsGenericType && T.Namespace == "System")
        {
            string name = T.Name;
            if (name == "Nullable`1" || name == "Comparer`1")
            {
                return false;
            }
        }
        return true;
    }

    public override ValueSerializer CopyFrom(ValueSerializer value)
	{
		this.SetTargetType(value.GetTargetType());

		switch (value.GetCode())
		{
            case 7:
				this.SetValue(((ClonableState)value).GetValue());
				break;

            case 25:			
				object couple = ((ValueHolder)value).GetValue();
				object obj = this.GetValue();
				if (obj != null && couple != null)
				{
					Type objType = obj.GetType();
					// The field-by-field copy changes the box already held, so anyone holding that
					// box sees the new state. Otherwise the source value replaces it.
					if (!objType.IsPrimitive && !objType.IsEnum 
							&& objType == couple.GetType() 
							&& ImplementsEquals(objType))
					{
						foreach (var fieldInfo in objType.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
						{
							fieldInfo.SetValue( obj, fieldInfo.GetValue(couple));
						}
						break;
					}
				}
				this.SetValue(couple);
				break;

			default:
				this.SetValue(value.BoxedValue);
				break;
		}
		return this;
	}

	public override ValueSerializer Clone()
	{
		// The clone shares the target type, and its value passes through
		// RuntimeHelpers.GetObjectValue.
		ValueHolder holder = new ValueHolder(System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(this.key));
		holder.SetTargetType(this.GetTargetType());
		return holder;
    }
}
