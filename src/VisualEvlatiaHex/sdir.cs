/*
 * A Windows CE dialog that lets the user pick a directory, an existing file, or a directory plus a
 * new file name, depending on the mode passed to the constructor. The constructor loads four
 * embedded icons into one image list that the toolbar and the tree share. OnLoad lays out the
 * controls for the mode, turns the input panel off and fills the tree root with the top-level
 * directories. Selecting a node rebuilds that node's children and, in OPEN mode, fills the file
 * list. The OK and Cancel toolbar buttons set the result and allow the close; callers then read
 * SelectedPath and SelectedFile.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Microsoft.WindowsCE.Forms;

namespace CybeNex
{
	public class sdir : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolBar dirToolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton OkButton;
		private System.Windows.Forms.ToolBarButton CancelButton;
		private System.Windows.Forms.TreeView treeView1;
		private Icon ok;
		private Icon cancel;
		private Icon folder_closed;
		private Icon folder_open;
		private ImageList imL;
		/// <summary>
		/// Full directory path built by joining tree node texts up to the root; set on OK, and in
		/// OPEN mode also by ReadFiles on every selection.
		/// </summary>
		private string path;
		/// <summary>
		/// Bare file name with no directory part, taken from the file list (OPEN) or the text box
		/// (SAVE).
		/// </summary>
		private string currentFile;
		private ListBox filesList;
		/// <summary>
		/// 0 means directory only; Mode.OPEN and Mode.SAVE add a file list or a file name box.
		/// </summary>
		private int mode;
		private InputPanel ip;
		/// <summary>
		/// Input panel state saved in OnLoad and put back in OnClosing, so the dialog leaves the
		/// panel as it found it.
		/// </summary>
		private bool inputPanelState;
		private TextBox saveFileBox;
		/// <summary>
		/// Stays false until a toolbar button approves or cancels, so OnClosing blocks any other
		/// way of closing.
		/// </summary>
		private bool reallyClose;

		public class Mode
		{
			public const int OPEN = 1;
			public const int SAVE = 2;
		}

		public string SelectedPath
		{
			get { return path; }
		}
		public string SelectedFile
		{
			get { return currentFile; }
		}

		/// <summary>
		/// NameSpace prefixes each resource name, so "X" reads "X.ok.ico" and so on.
		/// </summary>
		public sdir(int m, string NameSpace)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mode = m;

			// The order of the Add calls fixes the image indices used later: ok 0, cancel 1,
			// closed folder 2, open folder 3.
			imL = new ImageList();

			Assembly assem = Assembly.GetExecutingAssembly();
			Stream imageStream = assem.GetManifestResourceStream(NameSpace + ".ok.ico");
			ok = new Icon( imageStream );
			imageStream.Close();
			imL.Images.Add(ok);

			imageStream = assem.GetManifestResourceStream(NameSpace +  ".delete.ico");
			cancel = new Icon( imageStream );
			imageStream.Close();
			imL.Images.Add(cancel);

			imageStream = assem.GetManifestResourceStream(NameSpace +  ".closed_folder.ico");
			folder_closed = new Icon( imageStream );
			imageStream.Close();
			imL.Images.Add(folder_closed);

			imageStream = assem.GetManifestResourceStream(NameSpace +  ".open_folder.ico");
			folder_open = new Icon( imageStream );
			imageStream.Close();
			imL.Images.Add(folder_open);

			dirToolbar.ImageList = imL;
			treeView1.ImageList = imL;

			reallyClose = false;

			OkButton.ImageIndex = 0;
			CancelButton.ImageIndex = 1;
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
			this.dirToolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.OkButton = new System.Windows.Forms.ToolBarButton();
			this.CancelButton = new System.Windows.Forms.ToolBarButton();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.filesList = new System.Windows.Forms.ListBox();
			this.ip = new Microsoft.WindowsCE.Forms.InputPanel();
			this.saveFileBox = new System.Windows.Forms.TextBox();
			// 
			// dirToolbar
			// 
			this.dirToolbar.Buttons.Add(this.toolBarButton1);
			this.dirToolbar.Buttons.Add(this.OkButton);
			this.dirToolbar.Buttons.Add(this.CancelButton);
			this.dirToolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.dirToolbar_ButtonClick);
			this.dirToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// treeView1
			// 
			this.treeView1.ImageIndex = -1;
			this.treeView1.SelectedImageIndex = -1;
			this.treeView1.Size = new System.Drawing.Size(88, 72);
			// 
			// filesList
			// 
			this.filesList.Location = new System.Drawing.Point(8, 96);
			this.filesList.Size = new System.Drawing.Size(112, 50);
			// 
			// saveFileBox
			// 
			this.saveFileBox.Location = new System.Drawing.Point(16, 160);
			this.saveFileBox.Size = new System.Drawing.Size(200, 22);
			this.saveFileBox.Text = "";
			// 
			// Form
			// 
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.Controls.Add(this.saveFileBox);
			this.Controls.Add(this.filesList);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.dirToolbar);
			this.Text = "sdir";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
		}
		#endregion

		/// <summary>
		/// Cancels any close not started by a toolbar button and warns the user; an allowed close
		/// restores the input panel.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if( !reallyClose )
			{
				e.Cancel = true;
				MessageBox.Show("Please, use buttons in the toolbar to approve your choice or cancel this dialog", "Password Storage", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			else
			{
				ip.Enabled = inputPanelState;
			}
		}

		private void dirToolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Index 0 is the separator, 1 is OK and 2 is Cancel.
			switch( dirToolbar.Buttons.IndexOf( e.Button ) )
			{
				case 1://OK
					if( mode == 0 )
					{
						TreeNode node = treeView1.SelectedNode;
						if( node != null )
						{
							reallyClose = true;
							path = node.Text;
							// Walks up to the root, prefixing each parent; for example "Docs"
							// under "My Documents" under the root "\" becomes "My Documents\Docs",
							// then "\My Documents\Docs".
							while( node.Parent != null )
							{
								node = node.Parent;
								if( node.Text != Path.DirectorySeparatorChar.ToString() )
								{
									path = node.Text + Path.DirectorySeparatorChar + path;
								}
								else
								{
									path = Path.DirectorySeparatorChar + path;
								}
							}
							DialogResult = DialogResult.OK;
							Close();
						}
						else
						{
							MessageBox.Show("Choose Directory first", "Evlatia Encrypter", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						}
					}
					else if( mode == Mode.OPEN )
					{
						if( filesList.SelectedItem == null )
						{
							MessageBox.Show("Choose File first", "Evlatia Encrypter", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						}
						else
						{
							reallyClose = true;
							currentFile = filesList.SelectedItem.ToString();
							DialogResult = DialogResult.OK;
							Close();
						}
					}
					else if( mode == Mode.SAVE )
					{
						// SAVE needs a file name before the directory is even checked.
						if( saveFileBox.Text == "" )
						{
							MessageBox.Show("Enter file name first", "Evlatia Encrypter", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						TreeNode node = treeView1.SelectedNode;
						if( node != null )
						{
							reallyClose = true;
							path = node.Text;
							while( node.Parent != null )
							{
								node = node.Parent;
								if( node.Text != Path.DirectorySeparatorChar.ToString() )
								{
									path = node.Text + Path.DirectorySeparatorChar + path;
								}
								else
								{
									path = Path.DirectorySeparatorChar + path;
								}
							}
							currentFile = saveFileBox.Text;
							DialogResult = DialogResult.OK;
							Close();
						}
						else
						{
							MessageBox.Show("Choose Directory first", "Evlatia Encrypter", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						}
					}
					break;
				case 2:
					reallyClose = true;
					DialogResult = DialogResult.Cancel;
					Close();
					break;
			}
		}

		/// <summary>
		/// Runs once when the form is shown; the layout depends on ClientSize, so it cannot run in
		/// the constructor.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			inputPanelState = ip.Enabled;
			ip.Enabled = false;

			if( mode == 0 )
			{
				filesList.Enabled = false;
				filesList.Visible = false;
				saveFileBox.Visible = false;
				saveFileBox.Enabled = false;
				this.treeView1.Size = new Size(this.ClientSize.Width, this.ClientSize.Height - dirToolbar.Height);
			}
			if( mode == Mode.OPEN )
			{
				saveFileBox.Visible = false;
				saveFileBox.Enabled = false;
				// OPEN splits the space above the toolbar evenly; with a client height of 268 and
				// a toolbar of 24, each half is 122.
				int height = (this.ClientSize.Height - dirToolbar.Height) / 2;
				this.treeView1.Size = new Size(this.ClientSize.Width, height);
				this.filesList.Size = new Size(this.ClientSize.Width, height);
				this.filesList.Location = new System.Drawing.Point(0, height + 1);
			}
			if( mode == Mode.SAVE )
			{
				ip.Enabled = true;
				// The panel is enabled just above, so its height is taken off too, keeping the
				// text box above the soft keyboard.
				int height = this.ClientSize.Height - dirToolbar.Height - ip.Bounds.Height - this.saveFileBox.Size.Height;
				this.treeView1.Size = new Size(this.ClientSize.Width, height);
				this.saveFileBox.Location = new System.Drawing.Point(0, this.treeView1.Size.Height + 1);
				this.saveFileBox.Size = new Size(this.ClientSize.Width, this.saveFileBox.Size.Height);
				filesList.Enabled = false;
				filesList.Visible = false;
				this.saveFileBox.Focus();
			}

			TreeNode node = new TreeNode();
			node.Text = Path.DirectorySeparatorChar.ToString();

			node.ImageIndex = 2;
			node.SelectedImageIndex = 3;

			this.treeView1.Nodes.Add(node);

			string[] todirs = Directory.GetDirectories(Path.DirectorySeparatorChar.ToString());
			Array.Sort( todirs );

			foreach(String dir in todirs)
			{
				TreeNode childDir = new TreeNode();
				// Top-level names such as "\Windows" lose every separator and become "Windows".
				childDir.Text = dir.Replace(Path.DirectorySeparatorChar.ToString(), "");
				childDir.ImageIndex = 2;
				childDir.SelectedImageIndex = 3;
				node.Nodes.Add(childDir);
			}
			node.Expand();

			// Hooked up only after the root is filled, so building the tree here fires no
			// selection handling.
			this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
		}

		/// <summary>
		/// Only acts in OPEN mode; it recomputes the path field from the selected node and lists
		/// that directory's file names, sorted.
		/// </summary>
		private void ReadFiles()
		{
			if( mode == Mode.OPEN )
			{
				TreeNode node = treeView1.SelectedNode;
				if( node != null )
				{
					path = node.Text;
					while( node.Parent != null )
					{
						node = node.Parent;
						if( node.Text != Path.DirectorySeparatorChar.ToString() )
						{
							path = node.Text + Path.DirectorySeparatorChar + path;
						}
						else
						{
							path = Path.DirectorySeparatorChar + path;
						}
					}

					string[] files = Directory.GetFiles(path);
					Array.Sort( files );

					filesList.Items.Clear();

					foreach ( String file in files )
					{
						filesList.Items.Add( Path.GetFileName( file ) );
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the selected node's children on every selection, so selecting a node again
		/// refreshes it from disk.
		/// </summary>
		private void treeView1_AfterSelect(
			object sender,
			TreeViewEventArgs e)
		{
			// This local shadows the field, so browsing here leaves SelectedPath unchanged.
			string path;
			TreeNode node = e.Node;
			path = node.Text;
			while( node.Parent != null )
			{
				node = node.Parent;
				if( node.Text != Path.DirectorySeparatorChar.ToString() )
				{
					path = node.Text + Path.DirectorySeparatorChar + path;
				}
				else
				{
					path = Path.DirectorySeparatorChar + path;
					// Stops at the root node, whose text is the separator itself.
					break;
				}
			}

			e.Node.Nodes.Clear();

			string[] todirs = Directory.GetDirectories(path);
			Array.Sort( todirs );

			foreach(String dir in todirs)
			{
				TreeNode childDir = new TreeNode();
				// Drops the parent prefix: under "\Windows", "\Windows\Fonts" gives "\Fonts", and
				// the Replace below leaves "Fonts".
				childDir.Text = dir.Substring(path.Length);
				childDir.Text = childDir.Text.Replace(Path.DirectorySeparatorChar.ToString(), "");
				childDir.ImageIndex = 2;
				childDir.SelectedImageIndex = 3;
				e.Node.Nodes.Add(childDir);
			}
			e.Node.Expand();

			// Runs after the children are rebuilt; outside OPEN mode it does nothing.
			ReadFiles();
		}
	}
}
