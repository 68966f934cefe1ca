/*
 * Defines the command-line options that the CommandLine library fills in: an optional special
 * command and a new password, both null when not given. Help for the command option is built at
 * runtime from the CommandType fields that carry a DescriptionAttribute. GetUsage puts together
 * the full help screen from these option attributes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using CommandLine;
using CommandLine.Text;

namespace Velraren.Zalrivo.Service
{
	public class InputOptions
	{
		private class CommandTypeHelpProvider : CommandLine.Attributes.IDynamicHelpTextProvider
		{
			#region IDynamicHelpTextProvider Members
			public string GenerateHelp()
			{
				var sb = new StringBuilder();
				sb.Append("Special command to be used instead of normal service startup. ");
				sb.Append("Supported commands: (");
				// GetFields also returns the enum's hidden value field, which has no
				// DescriptionAttribute, so the null check skips it.
				foreach (FieldInfo fi in typeof(CommandType).GetFields())
				{
					var attr = (DescriptionAttribute)fi.GetCustomAttributes(typeof(DescriptionAttribute), false).SingleOrDefault();
					if (attr != null)
					{
						sb.Append(fi.Name.ToLower());
						sb.Append(" - ");
						sb.Append(attr.Text);
					}
				}
				sb.Append(")");
				return sb.ToString();
			}
			#endregion
		}

		/// <summary>
		/// Nullable, so leaving out -c keeps null, which means normal service startup.
		/// </summary>
		[Option("c", "command", Required = false, DynamicHelpTextProvider = typeof(CommandTypeHelpProvider))]
		public CommandType? command = null;

		[Option("p", "new-password", Required = false, HelpText = "New administrator account password. Valid only for `password` command.")]
		public string newPassword = null;

		[HelpOption(HelpText = "Display this help screen.")]
		public string GetUsage()
		{
			var help = new HelpText("Velraren! Administration Console");
			help.AddPreOptionsLine("This executable normally serves for regular service startup.");
			help.AddPreOptionsLine("Some special commands may nevertheless be issued:");
			help.AddOptions(this);
			return (string)help;
		}
	}
}
