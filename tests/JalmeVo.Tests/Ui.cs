using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalmeVo.Tests
{
	// Drives the program's forms as a user does: its controls are reached by field name.
	static class Ui
	{
		/// <summary>
		/// Only fields declared on the object's own type are found. A wrong name gives null, which
		/// fails here with a NullReferenceException.
		/// </summary>
		public static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public static TextBox Box(object o, string name)
		{
			return (TextBox)Field(o, name);
		}

		// Runs act on the next modal form (dialog or message box) once it is open.
		public static void OnDialog(Action<Form> act)
		{
			// Forms that are already modal are left out, so a call made inside another dialog's
			// act picks up the next new box and not that dialog.
			List<Form> before = Modals();
			// A Windows Forms timer ticks on the UI thread, including inside the modal loop of
			// ShowDialog or a message box.
			Timer t = new Timer();
			t.Interval = 20;
			t.Tick += delegate
			{
				foreach (Form f in Modals())
					if (!before.Contains(f))
					{
						// The timer stops before act runs, because act may open further modal
						// boxes, and the timer would otherwise tick in their loops and run act
						// again.
						t.Stop();
						act(f);
						return;
					}
			};
			t.Start();
		}

		/// <summary>
		/// Application.OpenForms is shared by the whole process, which is why tests here must not
		/// run in parallel: one test's watcher would take another test's dialog.
		/// </summary>
		static List<Form> Modals()
		{
			List<Form> m = new List<Form>();
			foreach (Form f in Application.OpenForms)
				if (f.Modal)
					m.Add(f);
			return m;
		}

		// Answers the next message box with the button of that text; its message goes into said.
		public static void Answer(string button, List<string> said)
		{
			OnDialog(delegate(Form box)
			{
				// msgbox_text is a private field of the message box form. A button text that
				// matches no button leaves the box open.
				said.Add((string)Field(box, "msgbox_text"));
				foreach (Control c in box.Controls)
					if (c is Button && c.Text == button)
						((Button)c).PerformClick();
			});
		}

		public static void Press(object form, string toolBar, int button)
		{
			ToolBar bar = (ToolBar)Field(form, toolBar);
			// Invoking the protected OnButtonClick raises ButtonClick as a real click would.
			// button is an index into bar.Buttons.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(bar.Buttons[button]) });
		}

		// Selects the tree's nodes from the root down to dir.
		public static void Browse(Form sdir, string dir)
		{
			TreeView tree = (TreeView)Field(sdir, "treeView1");
			// The search starts at the first root node. Empty parts, such as the one from a
			// leading separator, are skipped. Text must match a whole folder name, and a part that
			// is not found leaves node on its parent.
			TreeNode node = tree.Nodes[0];
			tree.SelectedNode = node;
			foreach (string part in dir.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (TreeNode child in node.Nodes)
					if (child.Text == part)
						node = child;
				tree.SelectedNode = node;
			}
		}

		public static string TempFile(string name, byte[] data)
		{
			// Each call makes a new folder, so tests never share files and a folder holds only
			// what its test put in it.
			string dir = Path.Combine(Path.GetTempPath(), "jalmevo" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, name);
			File.WriteAllBytes(file, data);
			return file;
		}

		public static byte[] Bytes(int from, int count)
		{
			byte[] b = new byte[count];
			for (int i = 0; i < count; i++)
				b[i] = (byte)(from + i);
			return b;
		}

		// The main window, shown, with file opened through "..", the folder tree and the file list.
		public static JalmeVo Open(string file)
		{
			JalmeVo w = new JalmeVo();
			w.Show();
			return Open(w, file);
		}

		public static JalmeVo Open(JalmeVo w, string file)
		{
			// This is set up before button1 is clicked, because the click blocks until the file
			// dialog closes.
			OnDialog(delegate(Form d)
			{
				Browse(d, Path.GetDirectoryName(file));
				((ListBox)Field(d, "filesList")).SelectedItem = Path.GetFileName(file);
				Press(d, "dirToolbar", 1);
			});
			((Button)Field(w, "button1")).PerformClick();
			return w;
		}
	}
}
