/*
 * Checks moving through the file: the scrollbar shifts the view a row of eight bytes per step and
 * keeps edited cells, and Go jumps to a hex address while rejecting ones past the end or not hex.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class MoveTests
	{
		[Fact]
		public void ScrollbarMovesEightBytesAStepAndKeepsEdits()
		{
			JalmeVo w = Ui.Open(Ui.TempFile("data.bin", Ui.Bytes(0x41, 40)));
			Ui.Box(w, "b9").Focus();
			Ui.Box(w, "b9").Text = "00";
			VScrollBar bar = (VScrollBar)Ui.Field(w, "vScrollBar");
			// a click on the scrollbar takes the focus from the cell
			bar.Focus();
			bar.Value = 1;
			// Value 1 puts byte 8 in b0, 0x41 + 8 = 0x49, and the edited byte 9 in b1, still
			// yellow.
			Assert.Equal("00000008", ((Label)Ui.Field(w, "l1")).Text);
			Assert.Equal("49", Ui.Box(w, "b0").Text);
			Assert.Equal("00", Ui.Box(w, "b1").Text);
			Assert.Equal(Color.Yellow, Ui.Box(w, "b1").BackColor);
			Ui.Box(w, "b1").Focus();
			Assert.Equal("0", Ui.Box(w, "decimalBox").Text);
			w.Close();
		}

		[Fact]
		public void GoMovesToAnAddressInTheFile()
		{
			JalmeVo w = Ui.Open(Ui.TempFile("data.bin", Ui.Bytes(0x41, 40)));
			Ui.Box(w, "addressBox").Text = "1a";
			((Button)Ui.Field(w, "applyButton")).PerformClick();
			Assert.Equal("0000001A", ((Label)Ui.Field(w, "l1")).Text);
			Assert.Equal("5B", Ui.Box(w, "b0").Text);
			List<string> said = new List<string>();
			// The file has 40 bytes, so 0x28 = 40 is one past the last address 0x27 and is
			// rejected like the non-hex 1G2.
			Ui.Box(w, "addressBox").Text = "28";
			Ui.Answer("OK", said);
			((Button)Ui.Field(w, "applyButton")).PerformClick();
			Ui.Box(w, "addressBox").Text = "1G2";
			Ui.Answer("OK", said);
			((Button)Ui.Field(w, "applyButton")).PerformClick();
			Assert.Equal(new string[] { "Address is out of range, staying where we were..", "Address is out of range, staying where we were.." }, said);
			Assert.Equal("0000001A", ((Label)Ui.Field(w, "l1")).Text);
			Assert.Equal("5B", Ui.Box(w, "b0").Text);
			w.Close();
		}
	}
}
