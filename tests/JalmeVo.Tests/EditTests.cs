/*
 * Checks how the byte fields follow the focused cell and how edits made in the hex cell, decimal
 * box, symbol box or bit boxes reach the buffer. Each test file holds 0x41, 0x42, ... so cell bN
 * starts at 0x41 + N.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace JalmeVo.Tests
{
	public class EditTests
	{
		[Fact]
		public void FocusedCellFillsTheByteFields()
		{
			JalmeVo w = Ui.Open(Ui.TempFile("data.bin", Ui.Bytes(0x41, 40)));
			Ui.Box(w, "b0").Focus();
			Ui.Box(w, "b2").Focus();
			// b2 holds 0x43 = 67 = 'C' = 01000011; binBox1 is the top bit, so binBox2 and binBox8
			// are ticked and binBox3 is not.
			Assert.Equal("00000002", Ui.Box(w, "addressBox").Text);
			Assert.Equal("67", Ui.Box(w, "decimalBox").Text);
			Assert.Equal("C", Ui.Box(w, "charBox").Text);
			Assert.True(((CheckBox)Ui.Field(w, "binBox2")).Checked);
			Assert.False(((CheckBox)Ui.Field(w, "binBox3")).Checked);
			Assert.True(((CheckBox)Ui.Field(w, "binBox8")).Checked);
			Assert.Equal("n/a", Ui.Box(w, "oldBox").Text);
			Ui.Box(w, "b2").Text = "7A";
			Ui.Box(w, "b3").Focus();
			Ui.Box(w, "b2").Focus();
			// oldBox reads n/a for an untouched byte and the value before editing once the cell
			// was changed.
			Assert.Equal("43", Ui.Box(w, "oldBox").Text);
			w.Close();
		}

		[Fact]
		public void EditInHexDecimalAndSymbol()
		{
			JalmeVo w = Ui.Open(Ui.TempFile("data.bin", Ui.Bytes(0x41, 40)));
			Ui.Box(w, "b1").Focus();
			Ui.Box(w, "b1").Text = "7 ";
			Assert.Equal("7", Ui.Box(w, "decimalBox").Text);
			Ui.Box(w, "b1").Text = "7a";
			Assert.Equal("122", Ui.Box(w, "decimalBox").Text);
			Ui.Box(w, "b2").Focus();
			Assert.Equal(Color.Yellow, Ui.Box(w, "b1").BackColor);
			Assert.Equal("AzCD", Ui.Box(w, "bufferBox").Text.Substring(0, 4));
			Ui.Box(w, "decimalBox").Focus();
			// 300 exceeds a byte and is cut to 30 = 0x1E; 1A2 then gives 12 = 0x0C.
			Ui.Box(w, "decimalBox").Text = "300";
			Assert.Equal("30", Ui.Box(w, "decimalBox").Text);
			Assert.Equal("1E", Ui.Box(w, "b2").Text);
			Ui.Box(w, "decimalBox").Text = "1A2";
			Assert.Equal("0C", Ui.Box(w, "b2").Text);
			Ui.Box(w, "b3").Focus();
			Ui.Box(w, "charBox").Focus();
			Ui.Box(w, "charBox").Text = "!";
			Assert.Equal("21", Ui.Box(w, "b3").Text);
			Assert.Equal("33", Ui.Box(w, "decimalBox").Text);
			// A symbol outside the byte range is not taken: the byte stays 0x21 and the box goes
			// back to "!".
			Ui.Box(w, "charBox").Text = "\u20ac";
			Assert.Equal("21", Ui.Box(w, "b3").Text);
			Assert.Equal("!", Ui.Box(w, "charBox").Text);
			w.Close();
		}

		[Fact]
		public void TickedBitChangesTheByte()
		{
			JalmeVo w = Ui.Open(Ui.TempFile("data.bin", Ui.Bytes(0x41, 40)));
			Ui.Box(w, "b1").Focus();
			CheckBox bit = (CheckBox)Ui.Field(w, "binBox8");
			bit.Focus();
			bit.CheckState = CheckState.Checked;
			Assert.Equal("43", Ui.Box(w, "b1").Text);
			Assert.Equal("67", Ui.Box(w, "decimalBox").Text);
			w.Close();
		}
	}
}
