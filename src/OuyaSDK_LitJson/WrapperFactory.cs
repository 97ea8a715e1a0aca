/*
 * Parameterless public delegate whose invocation returns an IJsonWrapper.
 */
using LitJson;

namespace OuyaSDK_LitJson
{
	public delegate IJsonWrapper WrapperFactory();
}
