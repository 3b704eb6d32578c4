/*
 * Checks Save and Save As on the open file: Save writes the edited bytes only after a Yes to its
 * confirmation, and Save As writes them to a new file, leaves the first one untouched and makes
 * the copy the current file.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class SaveTests
	{
		[Fact]
		public void SaveWritesTheChangedBytesOnYesOnly()
		{
			string file = Ui.TempFile("data.bin", Ui.Bytes(0x41, 40));
			JalmeVo w = Ui.Open(file);
			Ui.Box(w, "b3").Focus();
			Ui.Box(w, "b3").Text = "00";
			Ui.Box(w, "b4").Focus();
			Ui.Box(w, "b4").Text = "00";
			Ui.Box(w, "b3").Focus();
			Ui.Box(w, "b4").Focus();
			// 0x45 is byte 4's original value (0x41 + 4), so only byte 3 should differ when saved.
			Ui.Box(w, "b4").Text = "45";
			List<string> said = new List<string>();
			Ui.Answer("No", said);
			((MenuItem)Ui.Field(w, "menuItem6")).PerformClick();
			Assert.Equal(Ui.Bytes(0x41, 40), File.ReadAllBytes(file));
			Ui.Answer("Yes", said);
			((MenuItem)Ui.Field(w, "menuItem6")).PerformClick();
			byte[] expected = Ui.Bytes(0x41, 40);
			expected[3] = 0;
			Assert.Equal(expected, File.ReadAllBytes(file));
			Assert.Equal("Are you really sure you want to save changes in file data.bin ?", said[1]);
			w.Close();
		}

		[Fact]
		public void SaveAsCopiesTheFileAndSavesTheChangesThere()
		{
			string file = Ui.TempFile("data.bin", Ui.Bytes(0x41, 40));
			// dir is a separate folder from the one holding data.bin, since each TempFile call
			// makes its own.
			string dir = Path.GetDirectoryName(Ui.TempFile("other.bin", new byte[0]));
			JalmeVo w = Ui.Open(file);
			Ui.Box(w, "b3").Focus();
			Ui.Box(w, "b3").Text = "00";
			List<string> said = new List<string>();
			Ui.OnDialog(delegate(Form d)
			{
				Ui.Browse(d, dir);
				Ui.Box(d, "saveFileBox").Text = "copy.bin";
				Ui.Answer("Yes", said);
				Ui.Press(d, "dirToolbar", 1);
			});
			((MenuItem)Ui.Field(w, "menuItem7")).PerformClick();
			byte[] expected = Ui.Bytes(0x41, 40);
			expected[3] = 0;
			Assert.Equal(expected, File.ReadAllBytes(Path.Combine(dir, "copy.bin")));
			Assert.Equal(Ui.Bytes(0x41, 40), File.ReadAllBytes(file));
			Assert.Equal("copy.bin", Ui.Box(w, "FN").Text);
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			Ui.Box(w, "b4").Focus();
			Ui.Box(w, "b4").Text = "00";
			Ui.OnDialog(delegate(Form d)
			{
				Ui.Browse(d, dir);
				// A name that is an existing folder brings a message answered OK; the Save that
				// follows must still write to copy.bin, which then gets byte 4 as well.
				Ui.Box(d, "saveFileBox").Text = "sub";
				Ui.Answer("OK", said);
				Ui.Press(d, "dirToolbar", 1);
			});
			((MenuItem)Ui.Field(w, "menuItem7")).PerformClick();
			Ui.Answer("Yes", said);
			((MenuItem)Ui.Field(w, "menuItem6")).PerformClick();
			expected[4] = 0;
			Assert.Equal(expected, File.ReadAllBytes(Path.Combine(dir, "copy.bin")));
			w.Close();
		}
	}
}
