// Stand-in for Prism's CompositeCommand (Prism.dll).
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Prism.Commands
{
	/// <summary>
	/// A command that runs the commands registered with it: it can run when there is at least one
	/// and all of them can.
	/// </summary>
	public class CompositeCommand : ICommand
	{
		private readonly List<ICommand> _registeredCommands = new List<ICommand>();

		public event EventHandler CanExecuteChanged;

		public virtual bool CanExecute(object parameter)
		{
			return _registeredCommands.Count > 0 && _registeredCommands.TrueForAll(command => command.CanExecute(parameter));
		}

		public virtual void Execute(object parameter)
		{
			foreach (ICommand command in _registeredCommands.ToArray())
				command.Execute(parameter);
		}
	}
}
