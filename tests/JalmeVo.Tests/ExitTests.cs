using System.IO;
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class ExitTests
	{
		[Fact]
		public void ExitClosesTheWindowAndTheFile()
		{
			string file = Ui.TempFile("data.bin", Ui.Bytes(0x41, 40));
			JalmeVo w = Ui.Open(file);
			((MenuItem)Ui.Field(w, "menuItem2")).PerformClick();
			// takes the quit message that Exit posts, so that the next test's dialogs run
			Application.DoEvents();
			Assert.False(w.Visible);
			// With FileShare.None this throws if the program still holds the file open.
			new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
		}
	}
}
