// Stand-in for Apex.MVVM.Command (the Apex MVVM library, not served by any registry): an ICommand
// that runs its action, with or without the command parameter, and answers CanExecute.
using System;
using System.Windows.Input;

namespace Apex.MVVM
{
	public class Command : ICommand
	{
		private readonly Action action;
		private readonly Action<object> parameterizedAction;
		private readonly bool canExecute;

		public Command(Action action, bool canExecute = true)
		{
			this.action = action;
			this.canExecute = canExecute;
		}

		public Command(Action<object> parameterizedAction, bool canExecute = true)
		{
			this.parameterizedAction = parameterizedAction;
			this.canExecute = canExecute;
		}

#pragma warning disable CS0067 // the enabled state is fixed at construction, so it never changes
		public event EventHandler CanExecuteChanged;
#pragma warning restore CS0067

		public bool CanExecute(object parameter) => canExecute;

		public void Execute(object parameter)
		{
			if (action != null)
				action();
			else
				parameterizedAction?.Invoke(parameter);
		}
	}
}
