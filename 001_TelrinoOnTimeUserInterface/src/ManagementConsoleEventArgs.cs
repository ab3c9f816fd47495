using System;

namespace Telrino.OnTime.UserInterface {
	/// <summary>
	/// Carries a management console action together with its array of boolean results. The array
	/// reference is stored as given, not copied.
	/// </summary>
	public sealed class ManagementConsoleEventArgs : EventArgs {
		private readonly ManagementConsole.ManagementActions _managementAction;
		public ManagementConsole.ManagementActions ManagementAction {
			get { return _managementAction; }
		}

		private readonly bool[] _results;
		public bool[] Results {
			get { return _results; }
		}

		public ManagementConsoleEventArgs(ManagementConsole.ManagementActions ma, bool[] results) {
			_managementAction = ma;
			_results = results;
		}
	}
}
