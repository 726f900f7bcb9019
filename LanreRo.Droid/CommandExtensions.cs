/*
 * Lets an ICommand run without an argument by passing null as its parameter.
 */
using System.Windows.Input;

namespace LanreRo.Droid
{
	public static class CommandExtensions
	{
		public static void Execute(this ICommand command)
		{
			command.Execute(null);
		}
	}
}
