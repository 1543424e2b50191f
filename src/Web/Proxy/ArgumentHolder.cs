/*
 * Wraps an argument array given at construction and returns that same array reference, with a
 * public failure flag beside it.
 */
namespace App.Core
{
	public class ArgumentHolder
	{
		public bool IsFailed;

		private object[] arguments = null;

		public ArgumentHolder(object[] arguments)
		{
			this.arguments = arguments;
		}

		public object[] GetArguments()
		{
			return arguments;
		}
	}
}
