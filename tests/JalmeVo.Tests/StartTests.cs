/*
 * A fresh main window with no file has one image in its list, all 32 byte cells empty and the
 * decimal, symbol and bit fields disabled.
 */
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowStartsWithNoFile()
		{
			JalmeVo w = new JalmeVo();
			w.Show();
			Assert.Single(((ImageList)Ui.Field(w, "imageList")).Images);
			for (int i = 0; i < 32; i++)
				Assert.Equal("", Ui.Box(w, "b" + i).Text);
			Assert.False(Ui.Box(w, "decimalBox").Enabled);
			Assert.False(Ui.Box(w, "charBox").Enabled);
			Assert.False(((CheckBox)Ui.Field(w, "binBox1")).Enabled);
			w.Close();
		}
	}
}
