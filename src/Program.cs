using System;

namespace TDE
{
	internal static class Program
	{
		/// <summary>
		/// Shows the drawing dialog and writes the structure string to standard output on OK.
		/// </summary>
		[STAThread]
		private static unsafe void Main()
		{
			FDrawMol form = new FDrawMol();
			form.ShowDialog();
			if (form.ExitCode)
				Console.WriteLine(new string(form.Formula));
			form.Dispose();
		}
	}
}
