/*
 * Public generic delegate that takes a typed value and a JsonWriter, returning nothing.
 */
using LitJson;

namespace OuyaSDK_LitJson
{
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
