/*
 * Declares an internal enumeration of five named conditions, numbered zero through four.
 */
namespace OuyaSDK_LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
