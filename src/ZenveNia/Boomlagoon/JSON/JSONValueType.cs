/*
 * Lists the kinds of JSON value: string, number, object, array, boolean and null.
 */
using System;

namespace ZenveNia.Boomlagoon.JSON
{
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}
}
