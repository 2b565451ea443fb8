using System;
using System.Windows.Forms;

namespace FileListBox_Demo
{
	/// <summary>
	/// Example: one FileListBox on a form; the title shows what the control reports.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Form form = new Form();
			FileListBox fileListBox = new FileListBox();
			fileListBox.Dock = DockStyle.Fill;
			fileListBox.SelectedFileChanged += delegate { form.Text = fileListBox.FileName; };
			fileListBox.DirectoryPathChanged += delegate { form.Text = fileListBox.DirectoryPath; };
			fileListBox.FileDoubleClicked += delegate(object sender, EventArgs e, string fileName) { MessageBox.Show(fileName); };
			form.Controls.Add(fileListBox);
			Application.Run(form);
		}
	}
}
