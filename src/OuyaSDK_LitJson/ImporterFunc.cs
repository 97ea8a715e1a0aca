/*
 * Delegate that turns one untyped input object into another object result.
 */
namespace OuyaSDK_LitJson
{
	internal delegate object ImporterFunc(object input);
}
