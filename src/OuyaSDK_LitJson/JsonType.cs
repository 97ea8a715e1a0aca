/*
 * Public enumeration of nine JSON value kinds; None is zero, so it is the default.
 */
using System;

namespace OuyaSDK_LitJson
{
	public enum JsonType
	{
		None,
		Object,
		Array,
		String,
		Int,
		Long,
		Single,
		Double,
		Boolean
	}
}
