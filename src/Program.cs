/*
 * Shows the new-program dialog and, when it closes with OK, prints the chosen file path.
 */
using System;
using System.Windows.Forms;

namespace Minotra.Software
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			using (frmNewProgram form = new frmNewProgram())
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					Console.WriteLine(form.NomeFile);
				}
			}
		}
	}
}
