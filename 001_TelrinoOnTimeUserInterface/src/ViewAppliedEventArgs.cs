/*
 * Event arguments pairing a view with its earlier view data, both fixed at construction and
 * exposed read-only.
 */
using System;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	public sealed class ViewAppliedEventArgs : EventArgs
	{
		private readonly View _view;
		private readonly ViewData _oldViewData;

		public View View => _view;

		public ViewData OldViewData => _oldViewData;

		/// <summary>
		/// Stores both references as given, without null checks.
		/// </summary>
		public ViewAppliedEventArgs(View view, ViewData oldViewData)
		{
			_view = view;
			_oldViewData = oldViewData;
		}
	}
}
