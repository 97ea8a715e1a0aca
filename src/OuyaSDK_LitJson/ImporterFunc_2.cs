/*
 * Public generic delegate that maps an input of type TJson to a TValue.
 */
namespace OuyaSDK_LitJson
{
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
