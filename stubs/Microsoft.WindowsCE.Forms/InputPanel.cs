// Stand-in for the device's Microsoft.WindowsCE.Forms assembly: the soft input panel
// (on-screen keyboard) of Pocket PC / Windows Mobile. This machine has none, so the
// panel only keeps its Enabled state and its Bounds are empty.
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		private bool enabled;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public Rectangle Bounds
		{
			get { return Rectangle.Empty; }
		}
	}
}
