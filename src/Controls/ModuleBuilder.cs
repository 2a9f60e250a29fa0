/*
 * Paints a module that the engine has built. It draws the kernel number in the top-left corner,
 * then one slot per board that is not NotPresent, left to right in list order, scaled by Zoom. The
 * board list comes from ModuleStruct, and nothing here changes it.
 */
using GemnisEngineClass;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Minotra.Software.Controls
{
	// Draws the module that the engine built: its boards side by side in position order.
	public class ModuleBuilder : UserControl
	{
		private const int LarghezzaScheda = 60;

		private const int AltezzaScheda = 160;

		public int ErrorCode { get; set; }

		public string KernelNumber { get; set; } = string.Empty;

		public GemnisEngine.PublicClassHW ModuleStruct { get; set; }

		public float Zoom { get; set; } = 1f;

		public ModuleBuilder()
		{
			// Painting goes to an off-screen buffer first, so repaints do not flicker.
			DoubleBuffered = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (ModuleStruct == null)
			{
				return;
			}
			e.Graphics.ScaleTransform(Zoom, Zoom);
			e.Graphics.DrawString(KernelNumber, Font, Brushes.Black, 4, 4);
			// Slots start 4 px in and step by the width plus a 4 px gap, so three boards sit at x
			// = 4, 68 and 132. Position numbers are not used, so only Empty entries leave visible
			// gaps.
			int x = 4;
			foreach (GemnisEngine.PublicClassHW.PublicClassBoardPosition scheda in ModuleStruct.Boards.Where(b => b.BoardType != GemnisEngine.BoardType.NotPresent))
			{
				Rectangle rettangolo = new Rectangle(x, 24, LarghezzaScheda, AltezzaScheda);
				if (scheda.BoardType != GemnisEngine.BoardType.Empty)
				{
					e.Graphics.FillRectangle(scheda.BoardType == GemnisEngine.BoardType.Main ? Brushes.SteelBlue : Brushes.LightSteelBlue, rettangolo);
					e.Graphics.DrawString(scheda.BoardType.ToString(), Font, Brushes.Black, rettangolo);
				}
				e.Graphics.DrawRectangle(Pens.Black, rettangolo);
				x += LarghezzaScheda + 4;
			}
		}
	}
}
