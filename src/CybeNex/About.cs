/*
 * Shows an About dialog for a Windows CE app, building its controls in code: a logo loaded from an
 * embedded resource, the program name, a read-only license text, a link-styled label and an OK
 * button. The constructor saves the soft input panel's Enabled state and disables the panel.
 * ExitClick and the Closing handler restore that state. A tap inside the label's rectangle, on the
 * label or on the form, launches Internet Explorer through CreateProcess. InitializeComponent must
 * run before the constructor touches inputPanel, because it creates that object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;
using System.Reflection;

namespace CybeNex
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		/// <summary>
		/// Native process launch from coredll; LinkClick passes a zeroed byte buffer as startup
		/// info and a ProcessInfo object for the results.
		/// </summary>
		[DllImport("coredll.dll")]
		private static extern int CreateProcess(String pName, String cmdLine, IntPtr processAttr, IntPtr threadAttr, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpCurrentDir, byte[] si, ProcessInfo pi);

		private PictureBox pic;
		private Button ok;
		private Label linkLabel;
		private TextBox license;
		private InputPanel inputPanel;
		private Label NameLabel;

		/// <summary>
		/// Holds the input panel's Enabled value from before the dialog disabled it, so it can be
		/// put back when the dialog closes.
		/// </summary>
		private bool ipState;
		public About(string NameSpace, string program_name)
		{
			// Creates inputPanel and hooks Closing; the next line would throw a
			// NullReferenceException without it.
			InitializeComponent();

			ipState = inputPanel.Enabled;
			inputPanel.Enabled = false;

			Assembly a = Assembly.GetExecutingAssembly();
			// The resource name is the given namespace plus ".logo.gif", so "CybeNex" yields
			// "CybeNex.logo.gif".
			Stream s = a.GetManifestResourceStream(NameSpace +".logo.gif");
			Bitmap b = new Bitmap(s);
			pic = new PictureBox();
			pic.Image = b;
			pic.Location = new Point(20, 185);
			pic.Size = new Size(200, 25);
		
			Controls.Add(pic);

			ok = new Button();
			ok.Font = new Font("Arial", 8, FontStyle.Bold);
			ok.Text = "Ok";
			ok.Location = new Point(100, 250);
			ok.Size = new Size(40, 20);
			Controls.Add(ok);
			ok.Click += new EventHandler(ExitClick);

			// A plain Label styled as a link; its MouseDown is forwarded to LinkClick to act as
			// one.
			linkLabel = new Label();
			linkLabel.Location = new Point(0, 225);
			linkLabel.Size = new Size(240, 30);
			linkLabel.Font = new Font("Arial", 9, FontStyle.Bold | FontStyle.Underline);
			linkLabel.Text = "http://www.vendor-software.example";
			linkLabel.ForeColor = System.Drawing.Color.DarkBlue;
			linkLabel.TextAlign = ContentAlignment.TopCenter;

			Controls.Add(linkLabel);
			linkLabel.MouseDown += new MouseEventHandler(LinkLabelMouseDown);

			FormBorderStyle = FormBorderStyle.FixedDialog;
			// Taps on the form itself also go to LinkClick, which acts only inside the label's
			// rectangle.
			MouseDown += new MouseEventHandler(LinkClick);

			license = new TextBox();
			license.Multiline = true;
			license.ReadOnly = true;
			license.ScrollBars = ScrollBars.Vertical;
			license.AcceptsReturn = true;
			license.Font = new Font("Arial", 8, FontStyle.Regular);
			license.Location = new Point(20, 35);
			license.Size = new Size(200, 140);
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			license.Text = "   " + "License Agreement " + "\r\n" + "   " + "This application is freeware and is provided " +
				"on as-is basis without warranty of any kind. " + "\r\n" + "   " + "This software is for personal use only. " +
				"If you'd like to use this software with any other purposes then contact Vendor Software" +
				" to negotiate an agreement and take permission. " + "\r\n" + "   " + "If you use this software you agree to these terms." + "\r\n" +
				"    " + "Under this license you may: " + "\r\n" + "1. Use this program on one or more devices. " + "\r\n" +
				"2. Make copies of the program for use, backup or distributing purposes." +  "\r\n" +"   " +
				"Under this license you MAY NOT: " + "\r\n" + "1. Distribute this program or any parts of it for commercial purpose without permission." +
				"\r\n" + "2. Modify, reverse assemble, reverse compile or otherwise translate the program." + "\r\n";

			Controls.Add(license);

			NameLabel = new Label();
			NameLabel.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			NameLabel.ForeColor = System.Drawing.Color.DarkBlue;
			NameLabel.Location = new Point(8, 4);
			NameLabel.Size = new Size(224, 20);
			NameLabel.Text = program_name;
			NameLabel.TextAlign = ContentAlignment.TopCenter;
			

			Controls.Add(NameLabel);

		}

		/// <summary>
		/// Hit test in form coordinates with strict bounds: with the label at (0,225) sized 240x30,
		/// X must be 1 to 239 and Y 226 to 254.
		/// </summary>
		private void LinkClick(object sender, MouseEventArgs e)
		{
			if(e.X > linkLabel.Location.X)
			{
				if(e.X < linkLabel.Location.X + linkLabel.Size.Width)
				{
					if(e.Y > linkLabel.Location.Y)
					{
						if(e.Y < linkLabel.Location.Y + linkLabel.Size.Height)
						{
							ProcessInfo procInfo = new ProcessInfo();
							byte[] startupInfo = new byte[128];
							// The return value is ignored, and the dialog stays open after
							// launching.
							CreateProcess("\\Windows\\iexplore.exe", "http://www.vendor-software.example/mobile",
								IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero,
								IntPtr.Zero, startupInfo, procInfo);
						}
					}
				}
			}
		}

		private void LinkLabelMouseDown(object sender, MouseEventArgs e)
		{
			// Shifts label-relative coordinates to form coordinates, e.g. a tap at (10,5) on the
			// label becomes (10,230), which passes the hit test.
			LinkClick(sender, new MouseEventArgs(e.Button, e.Clicks, e.X + linkLabel.Location.X, e.Y + linkLabel.Location.Y, e.Delta));
		}

		/// <summary>
		/// Sequential layout with four 32-bit fields for the native call to fill; nothing here
		/// reads them.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class ProcessInfo 
		{ 
			// Constructor 
			public ProcessInfo() { } 
 
			private int hProcess; 
			private int hThread; 
			private int processID; 
			private int threadID; 
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.Closing += new System.ComponentModel.CancelEventHandler(this.About_Closing);
				
		}
		#endregion

		private void ExitClick(object Sender, System.EventArgs e)
		{
			// Restores the panel before Close; About_Closing restores it again, which gives the
			// same result.
			inputPanel.Enabled = ipState;
			Close();
		}

		private void About_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Also covers closes that do not come through the OK button.
			inputPanel.Enabled = ipState;
		}
	}
}
