/*
 * An attribute that takes a Type, keeps nothing, and only marks what it is applied to.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
