/*
 * Drives the folder/file dialog directly and through the main window's menus, checking that
 * approving with a missing choice only shows a message and leaves the dialog open, and that
 * cancelling leaves the open file as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class DialogTests
	{
		[Fact]
		public void FolderModeGivesTheChosenFolder()
		{
			// a folder whose name begins with its parent's: the tree must show the whole name
			string top = Path.GetTempPath().Split(Path.DirectorySeparatorChar)[1];
			// With a temp path such as /tmp/, top is "tmp" and dir becomes /tmp/tmp<guid>.
			string dir = Path.Combine(Path.GetTempPath(), top + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			CybeNex.sdir d = new CybeNex.sdir(0, "JalmeVo");
			Ui.OnDialog(delegate(Form f)
			{
				Ui.Browse(f, dir);
				Ui.Press(f, "dirToolbar", 1);
			});
			Assert.Equal(DialogResult.OK, d.ShowDialog());
			Assert.Equal(dir, d.SelectedPath);
			d.Dispose();
		}

		[Fact]
		public void DialogStaysUntilItsChoiceIsCompleteOrCancelled()
		{
			string file = Ui.TempFile("data.bin", Ui.Bytes(0x41, 40));
			JalmeVo w = Ui.Open(file);
			List<string> said = new List<string>();
			List<bool> open = new List<bool>();
			Ui.OnDialog(delegate(Form f)
			{
				// Each Answer is armed before the action that raises its message box, since that
				// box blocks until answered; this first one meets the approve press made with no
				// file chosen.
				Ui.Answer("OK", said);
				Ui.Press(f, "dirToolbar", 1);
				Ui.Answer("OK", said);
				// Closing is refused with a message and the form stays visible; button 2 then
				// cancels it.
				f.Close();
				open.Add(f.Visible);
				Ui.Press(f, "dirToolbar", 2);
			});
			((MenuItem)Ui.Field(w, "menuItem5")).PerformClick();
			Ui.OnDialog(delegate(Form f)
			{
				Ui.Answer("OK", said);
				Ui.Press(f, "dirToolbar", 1);
				Ui.Box(f, "saveFileBox").Text = "copy.bin";
				Ui.Answer("OK", said);
				Ui.Press(f, "dirToolbar", 1);
				open.Add(f.Visible);
				Ui.Press(f, "dirToolbar", 2);
			});
			((MenuItem)Ui.Field(w, "menuItem7")).PerformClick();
			Assert.Equal(new string[] { "Choose File first", "Please, use buttons in the toolbar to approve your choice or cancel this dialog",
				"Enter file name first", "Choose Directory first" }, said);
			Assert.Equal(new bool[] { true, true }, open);
			Assert.Equal("data.bin", Ui.Box(w, "FN").Text);
			Assert.Single(Directory.GetFiles(Path.GetDirectoryName(file)));
			w.Close();
		}
	}
}
