/*
 * Window contract; ApplyBackdrop defaults to doing nothing unless overridden.
 */
using System;

namespace Calretec.BusinessLogic
{
	public interface IMainWindow
	{
		void SetShellArea( object shell );

		IntPtr Handle { get; }

		void Close();

		void ApplyBackdrop()
		{
		}
	}
}
