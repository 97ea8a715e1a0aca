/*
 * Delegate type for callbacks that write an untyped object through a JsonWriter.
 */
using LitJson;

namespace OuyaSDK_LitJson
{
	internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
