/*
 * Runs a single-window hex editor that shows a file as 32-byte pages and keeps edits in memory
 * until they are saved. Opening a file gives a read-write stream. fillBuffer reads the page at
 * streamPosition into buffer and lays pending edits over it, and fillScreen draws the hex grid.
 * Edits made through the hex boxes, the decimal, symbol or bit controls change buffer only.
 * findChanges then turns those differences into CB records in al, and it must run before the page
 * moves or a save, or edits on the page are lost. Save writes each recorded byte to the stream and
 * then reloads the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;

namespace JalmeVo
{
	public partial class JalmeVo : System.Windows.Forms.Form
	{
		/// <summary>
		/// One pending edit: the absolute file offset, the byte to be written there and the byte
		/// read from the file before any edit.
		/// </summary>
		private class CB
		{
			public long position;
			public byte newByte;
			public byte oldByte;
		}

		/// <summary>
		/// File offset of the first byte on screen; each paging path sets it and then calls
		/// fillBuffer.
		/// </summary>
		private long streamPosition=0;
		/// <summary>
		/// The 32 bytes on screen, with pending edits laid over them; the edit handlers write the
		/// selected byte here.
		/// </summary>
		private byte[] buffer = new byte[32];
		/// <summary>
		/// The page exactly as read from the file; findChanges compares buffer against it to find
		/// new edits.
		/// </summary>
		private byte[] initBuffer  = new byte[32];
		/// <summary>
		/// Number of bytes the last read returned, which is below 32 on the last page of a file;
		/// boxes from this index on stay empty.
		/// </summary>
		private int bufferLength=0;
		/// <summary>
		/// Index 0..31 of the selected hex box, or -1 when none is selected and the editors are
		/// disabled.
		/// </summary>
		private int currentByte=-1;
		private string curFileName = "";
		private string fullFileName="";
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Only CB instances held in al are used.
		/// </summary>
		private CB[] cbList = new CB[32];
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Pending edits as CB records, with at most one per offset because findChanges updates a
		/// matching record before it adds one.
		/// </summary>
		private ArrayList al = new ArrayList();
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton saveFile;
		private System.Windows.Forms.Label label2;
		private long fLength = 0;
		private System.Windows.Forms.MenuItem menuItem5;
		private bool fileLoaded=false;
		private System.Windows.Forms.MenuItem menuItem6;
		/// <summary>
		/// Characters that addressChanged trims from the ends of the typed address; they are
		/// upper-cased so they match text that has already gone through ToUpper.
		/// </summary>
		private String delim = "qwrtyuiopsghjklzxvnm[]{}\\|;':\\,.?/`~!@#$%^&*()_+-=".ToUpper();
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.MainMenu mainMenu1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Drawing.Icon save;
		private System.Drawing.Bitmap backpad;
		private System.Windows.Forms.ImageList imageList;
		private System.IO.Stream fStream;
		private System.Windows.Forms.TextBox FN;
		private System.Windows.Forms.TextBox b0;
		private System.Windows.Forms.TextBox b1;
		private System.Windows.Forms.TextBox b2;
		private System.Windows.Forms.TextBox b3;
		private System.Windows.Forms.TextBox b4;
		private System.Windows.Forms.TextBox b5;
		private System.Windows.Forms.TextBox b6;
		private System.Windows.Forms.TextBox b7;
		private System.Windows.Forms.TextBox b15;
		private System.Windows.Forms.TextBox b14;
		private System.Windows.Forms.TextBox b13;
		private System.Windows.Forms.TextBox b12;
		private System.Windows.Forms.TextBox b11;
		private System.Windows.Forms.TextBox b10;
		private System.Windows.Forms.TextBox b9;
		private System.Windows.Forms.TextBox b8;
		private System.Windows.Forms.TextBox b23;
		private System.Windows.Forms.TextBox b22;
		private System.Windows.Forms.TextBox b21;
		private System.Windows.Forms.TextBox b20;
		private System.Windows.Forms.TextBox b19;
		private System.Windows.Forms.TextBox b18;
		private System.Windows.Forms.TextBox b17;
		private System.Windows.Forms.TextBox b16;
		private System.Windows.Forms.TextBox b31;
		private System.Windows.Forms.TextBox b30;
		private System.Windows.Forms.TextBox b29;
		private System.Windows.Forms.TextBox b28;
		private System.Windows.Forms.TextBox b27;
		private System.Windows.Forms.TextBox b26;
		private System.Windows.Forms.TextBox b25;
		private System.Windows.Forms.TextBox b24;
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.TextBox decimalBox;
		private System.Windows.Forms.TextBox charBox;
		private System.Windows.Forms.CheckBox binBox1;
		private System.Windows.Forms.CheckBox binBox2;
		private System.Windows.Forms.CheckBox binBox3;
		private System.Windows.Forms.CheckBox binBox4;
		private System.Windows.Forms.CheckBox binBox5;
		private System.Windows.Forms.CheckBox binBox6;
		private System.Windows.Forms.CheckBox binBox7;
		private System.Windows.Forms.CheckBox binBox8;
		private System.Windows.Forms.TextBox bufferBox;
		private System.Windows.Forms.Label l1;
		private System.Windows.Forms.Label l2;
		private System.Windows.Forms.Label l3;
		private System.Windows.Forms.Label l4;
		private System.Windows.Forms.TextBox addressBox;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.TextBox oldBox;

		/// <summary>
		/// Hex boxes indexed by their place on screen, in rows of eight, so index i shows the byte
		/// at streamPosition+i.
		/// </summary>
		private TextBox[] tbs = new TextBox[32];

		/// <summary>
		/// Set while DecimalChanged rewrites decimalBox, whose own TextChanged would otherwise
		/// enter the handler again.
		/// </summary>
		private bool decimalEdit=false;
		public JalmeVo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Stays off until openFile finds a file longer than one page.
			vScrollBar.Enabled=false;
			tbs[0]=b0;
			tbs[16]=b16;
			tbs[1]=b1;
			tbs[17]=b17;
			tbs[2]=b2;
			tbs[18]=b18;
			tbs[3]=b3;
			tbs[19]=b19;
			tbs[4]=b4;
			tbs[20]=b20;
			tbs[5]=b5;
			tbs[21]=b21;
			tbs[6]=b6;
			tbs[22]=b22;
			tbs[7]=b7;
			tbs[23]=b23;
			tbs[8]=b8;
			tbs[24]=b24;
			tbs[9]=b9;
			tbs[25]=b25;
			tbs[10]=b10;
			tbs[26]=b26;
			tbs[11]=b11;
			tbs[27]=b27;
			tbs[12]=b12;
			tbs[28]=b28;
			tbs[13]=b13;
			tbs[29]=b29;
			tbs[14]=b14;
			tbs[30]=b30;
			tbs[15]=b15;
			tbs[31]=b31;

		}

		/// <summary>
		/// Redraws the grid. It clears all 32 boxes to grey, writes two-digit hex for the bytes
		/// read (0x5 becomes "05"), then marks in yellow each edited offset that falls inside the
		/// page.
		/// </summary>
		private void fillScreen()
		{
			FN.Text=curFileName;
			for (int i=0; i<32; i++)
			{
				
				tbs[i].Text="";
				tbs[i].BackColor=Color.LightGray;
			}
			for (int i=0; i<bufferLength; i++)
			{
				tbs[i].Text=Convert.ToString(buffer[i],16).ToUpper();
				if (tbs[i].Text.Length<2)
				{
					tbs[i].Text="0"+tbs[i].Text;
				}
			}
			// Uses the newByte values from al, so the grid shows edits that buffer may not hold
			// yet.
			foreach (CB cb in al)
			{
				if (cb.position>=streamPosition && cb.position<(streamPosition+32))
				{
					tbs[(int)(cb.position-streamPosition)].BackColor=Color.Yellow;
					tbs[(int)(cb.position-streamPosition)].Text=Convert.ToString(cb.newByte,16).ToUpper();
					if (tbs[(int)(cb.position-streamPosition)].Text.Length<2)
					{
						tbs[(int)(cb.position-streamPosition)].Text="0"+tbs[(int)(cb.position-streamPosition)].Text;
					}
				}
			}
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.l1 = new System.Windows.Forms.Label();
			this.addressBox = new System.Windows.Forms.TextBox();
			this.b0 = new System.Windows.Forms.TextBox();
			this.b1 = new System.Windows.Forms.TextBox();
			this.b2 = new System.Windows.Forms.TextBox();
			this.b3 = new System.Windows.Forms.TextBox();
			this.b4 = new System.Windows.Forms.TextBox();
			this.b5 = new System.Windows.Forms.TextBox();
			this.b6 = new System.Windows.Forms.TextBox();
			this.b7 = new System.Windows.Forms.TextBox();
			this.b15 = new System.Windows.Forms.TextBox();
			this.b14 = new System.Windows.Forms.TextBox();
			this.b13 = new System.Windows.Forms.TextBox();
			this.b12 = new System.Windows.Forms.TextBox();
			this.b11 = new System.Windows.Forms.TextBox();
			this.b10 = new System.Windows.Forms.TextBox();
			this.b9 = new System.Windows.Forms.TextBox();
			this.b8 = new System.Windows.Forms.TextBox();
			this.l2 = new System.Windows.Forms.Label();
			this.b23 = new System.Windows.Forms.TextBox();
			this.b22 = new System.Windows.Forms.TextBox();
			this.b21 = new System.Windows.Forms.TextBox();
			this.b20 = new System.Windows.Forms.TextBox();
			this.b19 = new System.Windows.Forms.TextBox();
			this.b18 = new System.Windows.Forms.TextBox();
			this.b17 = new System.Windows.Forms.TextBox();
			this.b16 = new System.Windows.Forms.TextBox();
			this.l3 = new System.Windows.Forms.Label();
			this.b31 = new System.Windows.Forms.TextBox();
			this.b30 = new System.Windows.Forms.TextBox();
			this.b29 = new System.Windows.Forms.TextBox();
			this.b28 = new System.Windows.Forms.TextBox();
			this.b27 = new System.Windows.Forms.TextBox();
			this.b26 = new System.Windows.Forms.TextBox();
			this.b25 = new System.Windows.Forms.TextBox();
			this.b24 = new System.Windows.Forms.TextBox();
			this.l4 = new System.Windows.Forms.Label();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.FN = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.saveFile = new System.Windows.Forms.ToolBarButton();
			this.label2 = new System.Windows.Forms.Label();
			this.decimalBox = new System.Windows.Forms.TextBox();
			this.charBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.binBox1 = new System.Windows.Forms.CheckBox();
			this.binBox2 = new System.Windows.Forms.CheckBox();
			this.binBox3 = new System.Windows.Forms.CheckBox();
			this.binBox4 = new System.Windows.Forms.CheckBox();
			this.binBox5 = new System.Windows.Forms.CheckBox();
			this.binBox6 = new System.Windows.Forms.CheckBox();
			this.binBox7 = new System.Windows.Forms.CheckBox();
			this.binBox8 = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.oldBox = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.bufferBox = new System.Windows.Forms.TextBox();
			this.imageList = new System.Windows.Forms.ImageList();
			this.applyButton = new System.Windows.Forms.Button();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.menuItem4);
			this.menuItem1.MenuItems.Add(this.menuItem5);
			this.menuItem1.MenuItems.Add(this.menuItem6);
			this.menuItem1.MenuItems.Add(this.menuItem7);
			this.menuItem1.MenuItems.Add(this.menuItem8);
			this.menuItem1.MenuItems.Add(this.menuItem2);
			this.menuItem1.Text = "JalmeVo";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "About...";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Open...";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "Save";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "Save as...";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Exit";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// l1
			// 
			this.l1.Location = new System.Drawing.Point(-9, 34);
			this.l1.Size = new System.Drawing.Size(72, 20);
			this.l1.Text = "00000000";
			this.l1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// addressBox
			// 
			this.addressBox.Location = new System.Drawing.Point(0, 6);
			this.addressBox.MaxLength = 8;
			this.addressBox.Size = new System.Drawing.Size(72, 23);
			this.addressBox.Text = "00000000";
			this.addressBox.TextChanged += new System.EventHandler(this.addressChanged);
			// 
			// b0
			// 
			this.b0.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b0.Location = new System.Drawing.Point(65, 32);
			this.b0.MaxLength = 2;
			this.b0.Size = new System.Drawing.Size(20, 22);
			this.b0.Text = "00";
			this.b0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b0.WordWrap = false;
			this.b0.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b0.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b1
			// 
			this.b1.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b1.Location = new System.Drawing.Point(85, 32);
			this.b1.MaxLength = 2;
			this.b1.Size = new System.Drawing.Size(20, 22);
			this.b1.Text = "11";
			this.b1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b1.WordWrap = false;
			this.b1.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b1.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b2
			// 
			this.b2.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b2.Location = new System.Drawing.Point(105, 32);
			this.b2.MaxLength = 2;
			this.b2.Size = new System.Drawing.Size(20, 22);
			this.b2.Text = "22";
			this.b2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b2.WordWrap = false;
			this.b2.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b2.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b3
			// 
			this.b3.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b3.Location = new System.Drawing.Point(125, 32);
			this.b3.MaxLength = 2;
			this.b3.Size = new System.Drawing.Size(20, 22);
			this.b3.Text = "33";
			this.b3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b3.WordWrap = false;
			this.b3.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b3.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b4
			// 
			this.b4.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b4.Location = new System.Drawing.Point(145, 32);
			this.b4.MaxLength = 2;
			this.b4.Size = new System.Drawing.Size(20, 22);
			this.b4.Text = "44";
			this.b4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b4.WordWrap = false;
			this.b4.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b4.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b5
			// 
			this.b5.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b5.Location = new System.Drawing.Point(165, 32);
			this.b5.MaxLength = 2;
			this.b5.Size = new System.Drawing.Size(20, 22);
			this.b5.Text = "55";
			this.b5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b5.WordWrap = false;
			this.b5.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b5.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b6
			// 
			this.b6.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b6.Location = new System.Drawing.Point(185, 32);
			this.b6.MaxLength = 2;
			this.b6.Size = new System.Drawing.Size(20, 22);
			this.b6.Text = "66";
			this.b6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b6.WordWrap = false;
			this.b6.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b6.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b7
			// 
			this.b7.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b7.Location = new System.Drawing.Point(205, 32);
			this.b7.MaxLength = 2;
			this.b7.Size = new System.Drawing.Size(20, 22);
			this.b7.Text = "77";
			this.b7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b7.WordWrap = false;
			this.b7.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b7.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b15
			// 
			this.b15.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b15.Location = new System.Drawing.Point(205, 54);
			this.b15.MaxLength = 2;
			this.b15.Size = new System.Drawing.Size(20, 22);
			this.b15.Text = "FF";
			this.b15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b15.WordWrap = false;
			this.b15.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b15.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b14
			// 
			this.b14.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b14.Location = new System.Drawing.Point(185, 54);
			this.b14.MaxLength = 2;
			this.b14.Size = new System.Drawing.Size(20, 22);
			this.b14.Text = "EE";
			this.b14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b14.WordWrap = false;
			this.b14.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b14.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b13
			// 
			this.b13.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b13.Location = new System.Drawing.Point(165, 54);
			this.b13.MaxLength = 2;
			this.b13.Size = new System.Drawing.Size(20, 22);
			this.b13.Text = "DD";
			this.b13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b13.WordWrap = false;
			this.b13.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b13.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b12
			// 
			this.b12.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b12.Location = new System.Drawing.Point(145, 54);
			this.b12.MaxLength = 2;
			this.b12.Size = new System.Drawing.Size(20, 22);
			this.b12.Text = "CC";
			this.b12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b12.WordWrap = false;
			this.b12.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b12.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b11
			// 
			this.b11.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b11.Location = new System.Drawing.Point(125, 54);
			this.b11.MaxLength = 2;
			this.b11.Size = new System.Drawing.Size(20, 22);
			this.b11.Text = "BB";
			this.b11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b11.WordWrap = false;
			this.b11.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b11.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b10
			// 
			this.b10.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b10.Location = new System.Drawing.Point(105, 54);
			this.b10.MaxLength = 2;
			this.b10.Size = new System.Drawing.Size(20, 22);
			this.b10.Text = "AA";
			this.b10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b10.WordWrap = false;
			this.b10.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b10.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b9
			// 
			this.b9.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b9.Location = new System.Drawing.Point(85, 54);
			this.b9.MaxLength = 2;
			this.b9.Size = new System.Drawing.Size(20, 22);
			this.b9.Text = "99";
			this.b9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b9.WordWrap = false;
			this.b9.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b9.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b8
			// 
			this.b8.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b8.Location = new System.Drawing.Point(65, 54);
			this.b8.MaxLength = 2;
			this.b8.Size = new System.Drawing.Size(20, 22);
			this.b8.Text = "88";
			this.b8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b8.WordWrap = false;
			this.b8.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b8.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// l2
			// 
			this.l2.Location = new System.Drawing.Point(-9, 56);
			this.l2.Size = new System.Drawing.Size(72, 20);
			this.l2.Text = "00000008";
			this.l2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// b23
			// 
			this.b23.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b23.Location = new System.Drawing.Point(205, 76);
			this.b23.MaxLength = 2;
			this.b23.Size = new System.Drawing.Size(20, 22);
			this.b23.Text = "00";
			this.b23.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b23.WordWrap = false;
			this.b23.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b23.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b22
			// 
			this.b22.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b22.Location = new System.Drawing.Point(185, 76);
			this.b22.MaxLength = 2;
			this.b22.Size = new System.Drawing.Size(20, 22);
			this.b22.Text = "00";
			this.b22.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b22.WordWrap = false;
			this.b22.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b22.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b21
			// 
			this.b21.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b21.Location = new System.Drawing.Point(165, 76);
			this.b21.MaxLength = 2;
			this.b21.Size = new System.Drawing.Size(20, 22);
			this.b21.Text = "00";
			this.b21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b21.WordWrap = false;
			this.b21.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b21.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b20
			// 
			this.b20.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b20.Location = new System.Drawing.Point(145, 76);
			this.b20.MaxLength = 2;
			this.b20.Size = new System.Drawing.Size(20, 22);
			this.b20.Text = "00";
			this.b20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b20.WordWrap = false;
			this.b20.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b20.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b19
			// 
			this.b19.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b19.Location = new System.Drawing.Point(125, 76);
			this.b19.MaxLength = 2;
			this.b19.Size = new System.Drawing.Size(20, 22);
			this.b19.Text = "00";
			this.b19.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b19.WordWrap = false;
			this.b19.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b19.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b18
			// 
			this.b18.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b18.Location = new System.Drawing.Point(105, 76);
			this.b18.MaxLength = 2;
			this.b18.Size = new System.Drawing.Size(20, 22);
			this.b18.Text = "00";
			this.b18.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b18.WordWrap = false;
			this.b18.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b18.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b17
			// 
			this.b17.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b17.Location = new System.Drawing.Point(85, 76);
			this.b17.MaxLength = 2;
			this.b17.Size = new System.Drawing.Size(20, 22);
			this.b17.Text = "00";
			this.b17.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b17.WordWrap = false;
			this.b17.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b17.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b16
			// 
			this.b16.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b16.Location = new System.Drawing.Point(65, 76);
			this.b16.MaxLength = 2;
			this.b16.Size = new System.Drawing.Size(20, 22);
			this.b16.Text = "00";
			this.b16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b16.WordWrap = false;
			this.b16.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b16.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// l3
			// 
			this.l3.Location = new System.Drawing.Point(-9, 78);
			this.l3.Size = new System.Drawing.Size(72, 20);
			this.l3.Text = "0000000F";
			this.l3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// b31
			// 
			this.b31.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b31.Location = new System.Drawing.Point(205, 98);
			this.b31.MaxLength = 2;
			this.b31.Size = new System.Drawing.Size(20, 22);
			this.b31.Text = "00";
			this.b31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b31.WordWrap = false;
			this.b31.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b31.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b30
			// 
			this.b30.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b30.Location = new System.Drawing.Point(185, 98);
			this.b30.MaxLength = 2;
			this.b30.Size = new System.Drawing.Size(20, 22);
			this.b30.Text = "EE";
			this.b30.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b30.WordWrap = false;
			this.b30.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b30.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b29
			// 
			this.b29.BackColor = System.Drawing.SystemColors.Window;
			this.b29.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b29.Location = new System.Drawing.Point(165, 98);
			this.b29.MaxLength = 2;
			this.b29.Size = new System.Drawing.Size(20, 22);
			this.b29.Text = "00";
			this.b29.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b29.WordWrap = false;
			this.b29.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b29.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b28
			// 
			this.b28.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b28.Location = new System.Drawing.Point(145, 98);
			this.b28.MaxLength = 2;
			this.b28.Size = new System.Drawing.Size(20, 22);
			this.b28.Text = "FF";
			this.b28.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b28.WordWrap = false;
			this.b28.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b28.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b27
			// 
			this.b27.BackColor = System.Drawing.SystemColors.Window;
			this.b27.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b27.Location = new System.Drawing.Point(125, 98);
			this.b27.MaxLength = 2;
			this.b27.Size = new System.Drawing.Size(20, 22);
			this.b27.Text = "00";
			this.b27.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b27.WordWrap = false;
			this.b27.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b27.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b26
			// 
			this.b26.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b26.Location = new System.Drawing.Point(105, 98);
			this.b26.MaxLength = 2;
			this.b26.Size = new System.Drawing.Size(20, 22);
			this.b26.Text = "00";
			this.b26.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b26.WordWrap = false;
			this.b26.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b26.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b25
			// 
			this.b25.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b25.Location = new System.Drawing.Point(85, 98);
			this.b25.MaxLength = 2;
			this.b25.Size = new System.Drawing.Size(20, 22);
			this.b25.Text = "00";
			this.b25.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b25.WordWrap = false;
			this.b25.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b25.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// b24
			// 
			this.b24.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.b24.Location = new System.Drawing.Point(65, 98);
			this.b24.MaxLength = 2;
			this.b24.Size = new System.Drawing.Size(20, 22);
			this.b24.Text = "00";
			this.b24.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.b24.WordWrap = false;
			this.b24.GotFocus += new System.EventHandler(this.bGotFocus);
			this.b24.TextChanged += new System.EventHandler(this.xCodeChanged);
			// 
			// l4
			// 
			this.l4.Location = new System.Drawing.Point(-9, 100);
			this.l4.Size = new System.Drawing.Size(72, 20);
			this.l4.Text = "00000010";
			this.l4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vScrollBar
			// 
			this.vScrollBar.Location = new System.Drawing.Point(225, 32);
			this.vScrollBar.Maximum = 91;
			this.vScrollBar.Size = new System.Drawing.Size(15, 88);
			this.vScrollBar.ValueChanged += new System.EventHandler(this.scrollChanged);
			// 
			// FN
			// 
			this.FN.Location = new System.Drawing.Point(112, 6);
			this.FN.ReadOnly = true;
			this.FN.Size = new System.Drawing.Size(104, 23);
			this.FN.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(216, 6);
			this.button1.Size = new System.Drawing.Size(24, 23);
			this.button1.Text = "..";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// toolBar
			// 
			this.toolBar.Buttons.Add(this.saveFile);
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 124);
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.Text = "Decimal";
			// 
			// decimalBox
			// 
			this.decimalBox.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.decimalBox.Location = new System.Drawing.Point(64, 122);
			this.decimalBox.MaxLength = 3;
			this.decimalBox.Size = new System.Drawing.Size(32, 22);
			this.decimalBox.Text = "";
			this.decimalBox.WordWrap = false;
			this.decimalBox.TextChanged += new System.EventHandler(this.DecimalChanged);
			// 
			// charBox
			// 
			this.charBox.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.charBox.Location = new System.Drawing.Point(152, 122);
			this.charBox.MaxLength = 1;
			this.charBox.Size = new System.Drawing.Size(32, 22);
			this.charBox.Text = "";
			this.charBox.TextChanged += new System.EventHandler(this.SymbolChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 146);
			this.label6.Size = new System.Drawing.Size(48, 20);
			this.label6.Text = "Binary";
			// 
			// binBox1
			// 
			this.binBox1.Location = new System.Drawing.Point(56, 146);
			this.binBox1.Size = new System.Drawing.Size(16, 20);
			this.binBox1.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox2
			// 
			this.binBox2.Location = new System.Drawing.Point(72, 146);
			this.binBox2.Size = new System.Drawing.Size(16, 20);
			this.binBox2.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox3
			// 
			this.binBox3.Location = new System.Drawing.Point(88, 146);
			this.binBox3.Size = new System.Drawing.Size(16, 20);
			this.binBox3.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox4
			// 
			this.binBox4.Location = new System.Drawing.Point(104, 146);
			this.binBox4.Size = new System.Drawing.Size(16, 20);
			this.binBox4.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox5
			// 
			this.binBox5.Location = new System.Drawing.Point(120, 146);
			this.binBox5.Size = new System.Drawing.Size(16, 20);
			this.binBox5.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox6
			// 
			this.binBox6.Location = new System.Drawing.Point(136, 146);
			this.binBox6.Size = new System.Drawing.Size(16, 20);
			this.binBox6.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox7
			// 
			this.binBox7.Location = new System.Drawing.Point(152, 146);
			this.binBox7.Size = new System.Drawing.Size(16, 20);
			this.binBox7.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// binBox8
			// 
			this.binBox8.Location = new System.Drawing.Point(168, 146);
			this.binBox8.Size = new System.Drawing.Size(16, 20);
			this.binBox8.CheckStateChanged += new System.EventHandler(this.StateChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(99, 124);
			this.label7.Size = new System.Drawing.Size(56, 20);
			this.label7.Text = "Symbol";
			// 
			// oldBox
			// 
			this.oldBox.Font = new System.Drawing.Font("Times New Roman", 7.8F, System.Drawing.FontStyle.Regular);
			this.oldBox.Location = new System.Drawing.Point(199, 140);
			this.oldBox.MaxLength = 2;
			this.oldBox.ReadOnly = true;
			this.oldBox.Size = new System.Drawing.Size(33, 22);
			this.oldBox.Text = "n/a";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(199, 123);
			this.label8.Size = new System.Drawing.Size(40, 20);
			this.label8.Text = "Orig.";
			// 
			// bufferBox
			// 
			this.bufferBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
			this.bufferBox.Location = new System.Drawing.Point(8, 164);
			this.bufferBox.ReadOnly = true;
			this.bufferBox.Size = new System.Drawing.Size(224, 21);
			this.bufferBox.Text = "";
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(72, 6);
			this.applyButton.Size = new System.Drawing.Size(32, 23);
			this.applyButton.Text = "go";
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// JalmeVo
			// 
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.bufferBox);
			this.Controls.Add(this.charBox);
			this.Controls.Add(this.oldBox);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.binBox8);
			this.Controls.Add(this.binBox7);
			this.Controls.Add(this.binBox6);
			this.Controls.Add(this.binBox5);
			this.Controls.Add(this.binBox4);
			this.Controls.Add(this.binBox3);
			this.Controls.Add(this.binBox2);
			this.Controls.Add(this.binBox1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.decimalBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.FN);
			this.Controls.Add(this.vScrollBar);
			this.Controls.Add(this.b31);
			this.Controls.Add(this.b30);
			this.Controls.Add(this.b29);
			this.Controls.Add(this.b28);
			this.Controls.Add(this.b27);
			this.Controls.Add(this.b26);
			this.Controls.Add(this.b25);
			this.Controls.Add(this.b24);
			this.Controls.Add(this.l4);
			this.Controls.Add(this.b23);
			this.Controls.Add(this.b22);
			this.Controls.Add(this.b21);
			this.Controls.Add(this.b20);
			this.Controls.Add(this.b19);
			this.Controls.Add(this.b18);
			this.Controls.Add(this.b17);
			this.Controls.Add(this.b16);
			this.Controls.Add(this.l3);
			this.Controls.Add(this.b15);
			this.Controls.Add(this.b14);
			this.Controls.Add(this.b13);
			this.Controls.Add(this.b12);
			this.Controls.Add(this.b11);
			this.Controls.Add(this.b10);
			this.Controls.Add(this.b9);
			this.Controls.Add(this.b8);
			this.Controls.Add(this.l2);
			this.Controls.Add(this.b7);
			this.Controls.Add(this.b6);
			this.Controls.Add(this.b5);
			this.Controls.Add(this.b4);
			this.Controls.Add(this.b3);
			this.Controls.Add(this.b2);
			this.Controls.Add(this.b1);
			this.Controls.Add(this.b0);
			this.Controls.Add(this.addressBox);
			this.Controls.Add(this.l1);
			this.Controls.Add(this.toolBar);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenu1;
			this.Text = "JalmeVo";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClose);
			this.Load += new System.EventHandler(this.JalmeVo_Load);

		}

		#endregion

		[STAThread]
		static void Main() 
		{
			// Runs the message loop for this form until Application.Exit.
			Application.Run(new JalmeVo());
		}

		/// <summary>
		/// Loads the embedded images, gives the toolbar its save icon and shows the empty grid.
		/// bufferLength is still 0 here, so every box is blank and grey.
		/// </summary>
		private void JalmeVo_Load(object sender, System.EventArgs e)
		{
			Assembly myAssembly;
			Stream myStream;

			myAssembly = Assembly.GetExecutingAssembly();
			
			myStream=myAssembly.GetManifestResourceStream("JalmeVo.backpad.gif");
			backpad = new Bitmap(myStream);
			myStream.Close();


			myStream=myAssembly.GetManifestResourceStream("JalmeVo.save.ico");
			save = new Icon(myStream);
			myStream.Close();
			imageList.Images.Add(save);
			
			toolBar.ImageList=imageList;
			saveFile.ImageIndex=0;
			
			fillScreen();
			inputPanel.Enabled=true;
			// Keeps the value editors off until a byte is selected.
			DisAdd();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Hides the input panel before the application exits.
			inputPanel.Enabled=false;
			Application.Exit();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			CybeNex.About a = new CybeNex.About(typeof(JalmeVo).Namespace,"JalmeVo v.1.0");
			a.ShowDialog();
			a.Dispose();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			openFile();
		}
		/// <summary>
		/// Shows the open dialog and opens the chosen file read-write, replacing any stream already
		/// open.
		/// </summary>
		private void openFile()
		{
			CybeNex.sdir o = new CybeNex.sdir(CybeNex.sdir.Mode.OPEN, typeof(JalmeVo).Namespace);
			if (o.ShowDialog()==DialogResult.OK)
			{
					FN.Text=o.SelectedPath+Path.DirectorySeparatorChar+ o.SelectedFile;
					try
					{
						if (fStream!=null)
							fStream.Close();
						fStream = new FileStream(FN.Text, FileMode.Open, FileAccess.ReadWrite);
						
						if (fStream!=null)
						{
							// Edits recorded for the previous file are dropped here.
							al.Clear();
							curFileName=Path.GetFileName(FN.Text);
							fullFileName=FN.Text;
							fileLoaded=true;
							fLength = fStream.Length;
							streamPosition=0;
							// The scroll bar counts rows of 8 bytes. With the usual WinForms rule
							// that the top value is Maximum-LargeChange+1, Maximum i+7 lets Value
							// reach i. For a 100-byte file i=12 and j=4, so the last page starts
							// at 96 and shows 4 bytes. A file of 32 bytes or less fits on one page
							// and leaves the bar off.
							int i = (int)fLength/8;
							int j = (int)fLength%8;
							if ((i>4) || ((i==4) && (j!=0)))
							{
								vScrollBar.Enabled=true;
								vScrollBar.Maximum=i+7;
								vScrollBar.Minimum=0;
								vScrollBar.SmallChange=1;
								vScrollBar.LargeChange=8;
								vScrollBar.Value=0;
							}
							fillBuffer();
						}
					}
					catch (Exception)
					{
						// If opening fails, the form goes back to the no-file state, with no
						// message shown.
						if (fStream!=null)
							fStream.Close();
						fStream=null;
						fileLoaded=false;
					}
				}
			o.Dispose();
			// Runs whether or not a file was opened, so the grid always matches the current
			// buffer.
			fillScreen();
		}

		
		/// <summary>
		/// Turns the differences between buffer and initBuffer on this page into CB records. When a
		/// record already exists for an offset its newByte is overwritten, even if the byte now
		/// equals the original again, so that offset is still written on save.
		/// </summary>
		private void findChanges()
		{
			//Find changes made and compare to previous list
			bool found;
			for(int i=0; i<bufferLength; i++)
			{
				found=false;
				foreach (CB cb in al)
				{
					if (cb.position == streamPosition+i)
					{
						found=true;
						cb.newByte=buffer[i];
						break;
					}
				}
				if ((!found) && (buffer[i]!=initBuffer[i]))
				{
					//we did not find that byte in our list, adding...
					CB cb = new CB();
					cb.position=streamPosition+i;
					cb.newByte=buffer[i];
					cb.oldByte=initBuffer[i];
					al.Add(cb);
				}
			}
			
		}
		/// <summary>
		/// Shows the page as characters, taking each byte from al when it has a record there and
		/// from buffer otherwise, then highlights the selected byte.
		/// </summary>
		private void fillBufferBox()
		{
			bufferBox.Text="";
			bool found;
			for (int i=0; i<bufferLength; i++)
			{
				found=false;
				foreach (CB cb in al)
				{
					if (cb.position == (streamPosition+i))
					{
						found=true;
						
						bufferBox.Text=bufferBox.Text+(char)cb.newByte;
						break;
					}
				}
				if (!found)
				{
					bufferBox.Text=bufferBox.Text+(char)buffer[i];
				}
			}
			if (currentByte!=-1)
				bufferBox.Select(currentByte,1);
		}
		/// <summary>
		/// Reads the page at streamPosition. It does nothing when no file is open.
		/// </summary>
		private void fillBuffer()
		{

			if (fileLoaded)
			{
				fStream.Position=streamPosition;
				bufferLength=fStream.Read(buffer,0,32);
				// The copy is made before edits are laid over the page, so initBuffer holds what
				// is on disk.
				buffer.CopyTo(initBuffer,0);
				foreach (CB cb in al)
				{
					if (cb.position>=streamPosition && cb.position<(streamPosition+bufferLength))
						buffer[(int)(cb.position-streamPosition)]=cb.newByte;
				}

				fillBufferBox();

				// Row labels are 8-digit hex offsets of each row of 8. At streamPosition 0x60 they
				// read 00000060, 00000068, 00000070 and 00000078.
				l1.Text=Convert.ToString(streamPosition,16).ToUpper();
				while (l1.Text.Length<8)l1.Text="0"+l1.Text;
				addressBox.Text=l1.Text;
				l2.Text=Convert.ToString(streamPosition+8,16).ToUpper();
				while (l2.Text.Length<8)l2.Text="0"+l2.Text;
				l3.Text=Convert.ToString(streamPosition+16,16).ToUpper();
				while (l3.Text.Length<8)l3.Text="0"+l3.Text;
				l4.Text=Convert.ToString(streamPosition+24,16).ToUpper();
				while (l4.Text.Length<8)l4.Text="0"+l4.Text;
			}
		}

		/// <summary>
		/// Hides the input panel and releases the file when the form closes; pending edits are not
		/// written.
		/// </summary>
		private void OnClose(object sender, CancelEventArgs e)
		{
			inputPanel.Enabled=false;
			if (fStream!=null)
				fStream.Close();
		}
		private void EnAdd()
		{
			decimalBox.Enabled=true;
			decimalBox.Text="";
			charBox.Enabled=true;
			charBox.Text="";
			binBox1.Enabled=true;
			binBox2.Enabled=true;
			binBox3.Enabled=true;
			binBox4.Enabled=true;
			binBox5.Enabled=true;
			binBox6.Enabled=true;
			binBox7.Enabled=true;
			binBox8.Enabled=true;
			decimalBox.ReadOnly=false;
			charBox.ReadOnly=false;
		}
		/// <summary>
		/// Clears and disables the decimal, symbol and bit controls.
		/// </summary>
		private void DisAdd()
		{
			decimalBox.Enabled=false;
			decimalBox.Text="";
			decimalBox.ReadOnly=true;
			charBox.Enabled=false;
			charBox.Text="";
			charBox.ReadOnly=true;
			binBox1.Enabled=false;
			binBox1.Checked=false;
			binBox2.Enabled=false;
			binBox2.Checked=false;
			binBox3.Enabled=false;
			binBox3.Checked=false;
			binBox4.Enabled=false;
			binBox4.Checked=false;
			binBox5.Enabled=false;
			binBox5.Checked=false;
			binBox6.Enabled=false;
			binBox6.Checked=false;
			binBox7.Enabled=false;
			binBox7.Checked=false;
			binBox8.Enabled=false;
			binBox8.Checked=false;
		}


		/// <summary>
		/// Runs when a hex box gets focus. findChanges runs first so an edit typed into the box
		/// that had focus is recorded before the selection moves.
		/// </summary>
		private void bGotFocus(object sender, System.EventArgs e)
		{
			findChanges();
			int _pos=-1;
			for (int i=0; i<32;i++)
			{
				if (sender==tbs[i])
				{
					_pos=i;
					break;
				}
			}

			oldBox.Text="n/a";
			
			
			// Refocusing the box already selected skips the colour and selection work and only
			// refreshes the editors.
			if (_pos!=currentByte)
			{
				
				//check if our previous textbox was previously modified..
				bool previouslyModified;
				previouslyModified=false;
				foreach (CB cb in al)
				{
					if ((currentByte!=-1) && (cb.position==(streamPosition+currentByte)))
					{
						previouslyModified=true;
					}
					if (cb.position==(streamPosition+_pos))
					{
						// Shows the byte that was on disk, for an offset that has a pending edit.
						oldBox.Text=Convert.ToString(cb.oldByte,16).ToUpper();
					}
				}

				//Restore previous textbox color
				if (previouslyModified)
				{
					tbs[currentByte].BackColor=Color.Yellow;
				}
				else
				{
					if(currentByte!=-1)
						tbs[currentByte].BackColor=Color.LightGray;
				}

				//check if this textbox is empty if so, deactivate stuff
				if ((tbs[_pos].Text=="") && (_pos>=bufferLength))
				{
					currentByte=-1;
					DisAdd();
					return;
				}
				
				

				EnAdd();
				tbs[_pos].BackColor=Color.White;
				currentByte=_pos;
				
			}

			if (currentByte!=-1)
				FillAdditional();

			fillBufferBox();

		}

		/// <summary>
		/// Shows the selected byte's absolute offset, its decimal value, its character and its
		/// bits.
		/// </summary>
		private void FillAdditional()
		{
			addressBox.Text=Convert.ToString(streamPosition+currentByte,16).ToUpper();
			while (addressBox.Text.Length<8)addressBox.Text="0"+addressBox.Text;


			// While the user has emptied the field they are typing in, the decimal and symbol
			// boxes are left blank so the value is not written back over their input.
			if ((tbs[currentByte].Text=="") && (tbs[currentByte].Focused==true))
			{
				decimalBox.Text="";
				charBox.Text="";
			}
			else if ((decimalBox.Text=="") && (decimalBox.Focused==true))
			{
				decimalBox.Text="";
				charBox.Text="";
			}
			else if ((charBox.Text=="") && (charBox.Focused==true))
			{
				decimalBox.Text="";
				charBox.Text="";
			}
			else
			{
				decimalBox.Text=buffer[currentByte].ToString();

				charBox.Text=((char)buffer[currentByte]).ToString();
			}
			
			// binBox1 is the most significant bit and binBox8 the least. 0x81 ticks only those
			// two.
			if ((buffer[currentByte]&0x80)!=0)
				binBox1.Checked=true;
			else
				binBox1.Checked=false;
			if ((buffer[currentByte]&0x40)!=0)
				binBox2.Checked=true;
			else
				binBox2.Checked=false;
			if ((buffer[currentByte]&0x20)!=0)
				binBox3.Checked=true;
			else
				binBox3.Checked=false;
			if ((buffer[currentByte]&0x10)!=0)
				binBox4.Checked=true;
			else
				binBox4.Checked=false;
			if ((buffer[currentByte]&0x08)!=0)
				binBox5.Checked=true;
			else
				binBox5.Checked=false;
			if ((buffer[currentByte]&0x04)!=0)
				binBox6.Checked=true;
			else
				binBox6.Checked=false;
			if ((buffer[currentByte]&0x02)!=0)
				binBox7.Checked=true;
			else
				binBox7.Checked=false;
			if ((buffer[currentByte]&0x01)!=0)
				binBox8.Checked=true;
			else
				binBox8.Checked=false;
		}

		/// <summary>
		/// Runs on each text change in any hex box. The Focused test skips changes made in code,
		/// such as fillScreen or the other editors writing the box.
		/// </summary>
		private void xCodeChanged(object sender, System.EventArgs e)
		{
			if ((fileLoaded) && (currentByte!=-1) && (tbs[currentByte].Focused))
			{
				int i = tbs[currentByte].SelectionStart;
				// Removes everything but hex digits and puts the caret back, so "g5" becomes "5"
				// and parses to 0x05.
				tbs[currentByte].Text=Regex.Replace(tbs[currentByte].Text.ToUpper(),"[^0-9A-F]","");
				tbs[currentByte].SelectionStart=i;
				if (tbs[currentByte].Text!="")
				{
					buffer[currentByte]=Convert.ToByte(tbs[currentByte].Text,16);
				}
				FillAdditional();
			}
			
		}

		
		private void onValidate(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			openFile();
		}

		/// <summary>
		/// Records this page's edits, moves to the row the bar selects (Value 3 means offset 24),
		/// drops the selection and redraws.
		/// </summary>
		private void scrollChanged(object sender, System.EventArgs e)
		{
			findChanges();
			streamPosition=vScrollBar.Value*8;
			
			currentByte=-1;
			DisAdd();
			this.Focus();

			fillBuffer();
			fillScreen();
			fillBufferBox();
		}

		/// <summary>
		/// Jumps to the hex offset typed in addressBox; the offset does not have to be a multiple
		/// of 8.
		/// </summary>
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			findChanges();
			if (fStream==null)
				return;
			long addr;
			try
			{
				addr = Convert.ToInt64(addressBox.Text,16);
			}
			catch (Exception)
			{
				// Text that cannot be parsed is given an offset past the end of the file, so the
				// range message below handles it.
				addr = fStream.Length;
			}
			if (addr>=fStream.Length)
			{
				MessageBox.Show("Address is out of range, staying where we were..");
				// Writes the old offset back unpadded, for example "60" instead of "00000060".
				addressBox.Text=Convert.ToString(streamPosition,16);
				this.Focus();
			}
			else
			{
				streamPosition=addr;
			}

			currentByte=-1;
			DisAdd();
			this.Focus();

			fillBuffer();
			fillScreen();
			fillBufferBox();
		}

		/// <summary>
		/// Updates the selected byte from typed decimal text and mirrors it in the hex box.
		/// </summary>
		private void DecimalChanged(object sender, System.EventArgs e)
		{
			if ((fileLoaded) && (currentByte!=-1) && (decimalBox.Focused) && (!decimalEdit))
			{
				decimalEdit=true;
				int i = decimalBox.SelectionStart;
				decimalBox.Text=Regex.Replace(decimalBox.Text,"[^0-9]","");
				decimalBox.SelectionStart=i;
				if (decimalBox.Text!="")
				{
					// MaxLength is 3, so a value over 255 keeps only its first two digits: "300"
					// becomes "30".
					if (Convert.ToInt32(decimalBox.Text,10)>255)
					{
						i = decimalBox.SelectionStart;
						decimalBox.Text=decimalBox.Text.Substring(0,2);
						decimalBox.SelectionStart=i;
					}
					buffer[currentByte]=Convert.ToByte(decimalBox.Text,10);
					tbs[currentByte].Text=Convert.ToString(buffer[currentByte],16).ToUpper();
					// A leading zero is added only when the hex box is not being typed in, so
					// typing there is not disturbed.
					if ((tbs[currentByte].Text.Length<2) && (!tbs[currentByte].Focused))
						tbs[currentByte].Text="0"+tbs[currentByte].Text;

				}
				else
				{
					tbs[currentByte].Text="";
				}
				FillAdditional();
				decimalEdit=false;
			}
		}

		/// <summary>
		/// Sets the selected byte to the character's code, so 'A' gives 0x41.
		/// </summary>
		private void SymbolChanged(object sender, System.EventArgs e)
		{
			if ((fileLoaded) && (currentByte!=-1) && (charBox.Focused))
			{
				if (charBox.Text!="")
				{
					try
					{
						buffer[currentByte]=Convert.ToByte(charBox.Text[0]);
					}
					catch (OverflowException)
					{
						//no byte holds that symbol, keeping the one we had
					}
					tbs[currentByte].Text=Convert.ToString(buffer[currentByte],16).ToUpper();
					if ((tbs[currentByte].Text.Length<2) && (!tbs[currentByte].Focused))
						tbs[currentByte].Text="0"+tbs[currentByte].Text;

				}
				else
				{
					tbs[currentByte].Text="";
				}
				FillAdditional();
			}
		}

		/// <summary>
		/// Builds the byte from the eight check boxes. With binBox1 and binBox8 ticked the value is
		/// 0x81 and the box shows "81". The Focused test skips state changes made by FillAdditional
		/// and DisAdd.
		/// </summary>
		private void StateChanged(object sender, System.EventArgs e)
		{
			if ((fileLoaded) && (currentByte!=-1) && (((CheckBox)sender).Focused))
			{
				int b=0;
				if (binBox1.Checked) b|=0x80;
				if (binBox2.Checked) b|=0x40;
				if (binBox3.Checked) b|=0x20;
				if (binBox4.Checked) b|=0x10;
				if (binBox5.Checked) b|=0x08;
				if (binBox6.Checked) b|=0x04;
				if (binBox7.Checked) b|=0x02;
				if (binBox8.Checked) b|=0x01;
				buffer[currentByte]=(byte)b;
				tbs[currentByte].Text=buffer[currentByte].ToString("X2");
				FillAdditional();
			}
		}

		/// <summary>
		/// Upper-cases the address and trims listed characters from its ends, then puts the caret
		/// back.
		/// </summary>
		private void addressChanged(object sender, System.EventArgs e)
		{
			int i = addressBox.SelectionStart;
			addressBox.Text=addressBox.Text.ToUpper().Trim(delim.ToCharArray());
			addressBox.SelectionStart=i;
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			Save();
		}



		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			Save();
		}
		/// <summary>
		/// Asks for confirmation, then writes each recorded byte at its offset. Nothing happens
		/// when no file is open or there are no edits.
		/// </summary>
		private void Save()
		{
			findChanges();
			if ((fStream!=null) && (al.Count>0))
			{
				DialogResult d = MessageBox.Show("Are you really sure you want to save changes in file "+curFileName+" ?","JalmeVo",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if (d==DialogResult.Yes)
				{
					foreach(CB cb in al)
					{
						fStream.Position=cb.position;
						fStream.WriteByte(cb.newByte);
					}
					// After writing, the records are cleared and the page is read again from disk,
					// so buffer and initBuffer match the file.
					al.Clear();
					buffer.CopyTo(initBuffer,0);
					currentByte=-1;
					DisAdd();
					this.Focus();
					fillBuffer();
					fillScreen();
					fillBufferBox();
				}
			}


		}

		/// <summary>
		/// Copies the current file on disk to the chosen path, overwriting it, and reopens the
		/// copy. Save then writes the pending edits into the copy and asks for confirmation first.
		/// The source file never receives these edits.
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			if (fileLoaded)
			{
				try 
				{
					CybeNex.sdir o = new CybeNex.sdir(CybeNex.sdir.Mode.SAVE, typeof(JalmeVo).Namespace);
					if (o.ShowDialog()==DialogResult.OK)
					{
						fStream.Close();
					
						File.Copy(fullFileName,o.SelectedPath+Path.DirectorySeparatorChar+o.SelectedFile,true);
						fStream=new FileStream(o.SelectedPath+Path.DirectorySeparatorChar+o.SelectedFile,FileMode.Open,FileAccess.ReadWrite);
						fullFileName=o.SelectedPath+Path.DirectorySeparatorChar+o.SelectedFile;
						curFileName=Path.GetFileName(fullFileName);
						Save();
					}
					o.Dispose();
				}
				catch (Exception ex)
				{
					MessageBox.Show("Exception:"+ex.Message,"JalmeVo",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
					// CanRead is false once the stream has been closed, so this reopens the
					// previous file when the failure came after Close.
					if (!fStream.CanRead)
						fStream=new FileStream(fullFileName,FileMode.Open,FileAccess.ReadWrite);
				}
			}

		}
	}
}
