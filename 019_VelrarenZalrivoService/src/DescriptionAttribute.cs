/*
 * Marks a field with one help text; InputOptions reads it through reflection when listing
 * supported commands.
 */
using System;

namespace Velraren.Zalrivo.Service
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class DescriptionAttribute : Attribute
	{
		public string Text { get; private set; }

		public DescriptionAttribute(string text)
		{
			Text = text;
		}
	}
}
