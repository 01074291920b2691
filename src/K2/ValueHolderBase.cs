/*
 * Abstract value holder built on ControlBase: subclasses supply reading, writing and comparing the
 * value, while the base stores a System.Type through SetValueType and GetValueType.
 */
namespace K2;

internal abstract class ValueHolderBase : ControlBase
{
	private System.Type valueType;
	public abstract object Value();
	public abstract void SetValue(object value);
	public abstract bool IsEqualTo(ValueHolderBase other);

	public ValueHolderBase(int code) : base(code)
	{
	}

	public System.Type GetValueType() => valueType;
	public void SetValueType(System.Type type) => valueType = type;
}
