/*
 * Opens the About dialog from the main menu, reads its name label and clicks its link while
 * standard output (descriptor 1) is redirected to a temp file, then checks the text the click
 * wrote there.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class AboutTests
	{
		[DllImport("libc")]
		static extern int dup(int fd);
		[DllImport("libc")]
		static extern int dup2(int fd, int to);
		[DllImport("libc")]
		static extern int open(string path, int flags, int mode);
		[DllImport("libc")]
		static extern int close(int fd);

		[Fact]
		public void AboutShowsTheNameAndTheLinkStartsTheBrowser()
		{
			JalmeVo w = new JalmeVo();
			w.Show();
			string name = null;
			Exception failed = null;
			string log = Ui.TempFile("stdout.txt", new byte[0]);
			// Keeps a copy of descriptor 1 so it can be restored below; otherwise later output
			// would keep going to the log.
			int stdout = dup(1);
			int file = open(log, 1 | 512, 0);
			dup2(file, 1);
			Ui.OnDialog(delegate(Form a)
			{
				name = ((Label)Ui.Field(a, "NameLabel")).Text;
				// The exception is stored, not thrown, so the OK click still runs and the modal
				// dialog closes.
				try
				{
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(Ui.Field(a, "linkLabel"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0) });
				}
				catch (Exception e)
				{
					failed = e;
				}
				((Button)Ui.Field(a, "ok")).PerformClick();
			});
			((MenuItem)Ui.Field(w, "menuItem3")).PerformClick();
			dup2(stdout, 1);
			close(file);
			close(stdout);
			Assert.Equal("JalmeVo v.1.0", name);
			Assert.Null(failed);
			Assert.Equal("\\Windows\\iexplore.exe http://www.vendor-software.example/mobile\n", File.ReadAllText(log));
			w.Close();
		}
	}
}
