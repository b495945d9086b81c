/*
 * A marker attribute with no members that can only be placed on classes.
 */
using System;

namespace LorsaFen.App.Helpers
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AuthorizeAttribute : Attribute
	{
	}
}
