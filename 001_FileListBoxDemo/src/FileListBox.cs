/*
 * Shows the contents of one directory in a list box hosted by a user control. The list holds an
 * optional [..] parent entry, then sorted subdirectories, sorted files and drive letters, and each
 * group can be switched off. PobierzZawartoscKatalogu rebuilds the visible items and the arrays
 * listaKatalogow, listaPlikow and listaDyskow together, because FileName and the double-click
 * handler map a list index back into those arrays. A FileSystemWatcher on the same path triggers
 * rebuilds on the UI thread. Double-clicking a directory, the parent entry or a drive moves to it,
 * double-clicking a file raises FileDoubleClicked, and mouse handling adds drag detection and an
 * optional drag-and-drop of the selected path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace FileListBox_Demo
{
	/// <summary>
	/// Component is like a listbox that displays the files from current directory, 
	/// allowing to choose particular file. 
	/// Can be used instead of file open dialog in settings when only directory structure is taken into
	/// consideration. Instead of file list changed event component exposes both the current directory path selected,
	/// and the full filename selected. There are delegates for the directory path changed event and 
	/// for file double clicked, wnd index changed events.
	/// </summary>
	public partial class FileListBox : System.Windows.Forms.UserControl
	{
		#region (From template) Component Designer generated 
		private System.Windows.Forms.ListBox listBox1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The watcher is disposed here as well as the designer container, because UstawWartownika
		/// creates it without adding it to components.
		/// </summary>
		override protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (wartownik != null)
					wartownik.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region FileListBox fields
		/// <summary>
		/// Full paths of the subdirectories from the last rebuild, sorted in the same order as
		/// their bracketed items. Null until directories are first listed.
		/// </summary>
		private string[] listaKatalogow = null; /* lista podkataog katalogu roboczego */
		/// <summary>
		/// Full paths of the listed files, limited by filtr when it is set, and kept in the same
		/// order as their list items.
		/// </summary>
		private string[] listaPlikow    = null; /* lista plikow w katalogu roboczym */
		/// <summary>
		/// Drive root names as returned by GetLogicalDrives, in the order they appear at the end of
		/// the list.
		/// </summary>
		private string[] listaDyskow    = null; /* lista nazw dyskow w systemie */
		/// <summary>
		/// Recomputed on every rebuild: true when the path is not its own root and the parent entry
		/// is enabled. Index 0 is the [..] item only when this flag and directory listing are both
		/// on.
		/// </summary>
		private bool  pokazujDwieKropki = true; /* czy pokazewac specjaln katalog (..) do przejscia na katalog wyzej? */
		#endregion
		#region FileListBox properties
		/// <summary>
		/// Current directory as the caller gave it, possibly relative. Null makes the next rebuild
		/// use the process current directory.
		/// </summary>
		private string sciezkaKatalogu = null;
		[Category("Behavior")]
		[Description("Indicates if the list box is to be single-select, multi-select, or unselectable.")]
		public System.Windows.Forms.SelectionMode SelectionMode
		{
			get { return listBox1.SelectionMode; }
			set { listBox1.SelectionMode = value; }
		}
		private bool uwzglednijKatalogi   = true;
		private bool uwzglednijPliki      = true;
		private bool uwzglednijDyski      = true;
		private bool uwzglednijKatalogNadrzedny = true;
		/// <summary>
		/// Mask passed to Directory.GetFiles. Null lists every file.
		/// </summary>
		private string filtr = null;
		private bool mozliweZmienianieKatalogow = true;
		private System.IO.FileSystemWatcher wartownik = null; /* obiekt ktory monitoruje strukture katalogu 
		                                                        * i uaktualnia liste z nowa zawartoscia */
		private bool startDragAutomatically = false;
		/// <summary>
		/// Minimum pointer travel in pixels, measured as straight-line distance, before a held left
		/// button counts as a drag.
		/// </summary>
		private int  dragDistance = 5;
		[Category("Drag Drop")]
		[Description("Determines if the drag'n'drop process begin automatically after dragging element for 5 pixels.")]
		public bool StartDragAutomatically
		{
			get { return startDragAutomatically; }
			set { startDragAutomatically = value; }
		}
		[Category("Drag Drop")]
		[Description("Determines the distance the item must be dragged with mouse to begin drag'n'drop process (if StartDragAutomatically is set to true).")]
		public int DragDistance
		{
			get { return dragDistance; }
			set { dragDistance = value; }
		}
		[Category("Directory")]
		[Description("The DirectoryPath determines relative or absolute path of directory visible at component.")]
		public string DirectoryPath
		{
			get { return sciezkaKatalogu; }
			set
			{
				// The list is refreshed before the event fires, so handlers that read FileName see
				// the new contents. The watcher is moved last. A path that cannot be listed is not kept.
				string poprzedniaSciezka = sciezkaKatalogu;
				// Assigned before listing because PobierzZawartoscKatalogu reads the field. A null
				// value falls back to the process current directory there.
				sciezkaKatalogu = value;
				try { PobierzZawartoscKatalogu(); }
				catch { sciezkaKatalogu = poprzedniaSciezka; throw; }
				OnDirectoryPathChanged(this, new EventArgs());
				wartownik.Path = sciezkaKatalogu;
			}
		}
		[Category("Directory")]
		[Description("The Filter determines the mask of files in the list.")]
		public string Filter
		{
			get { return filtr; }
			// Each of these setters rebuilds the list at once, so changing the mask or a
			// visibility flag also shifts the index layout that FileName relies on.
			set { filtr = value; PobierzZawartoscKatalogu(); }
		}
		[Category("Directory")]
		[Description("The DoubleDotVisible determines if symbol of ***** directory should be displayed.")]
		public bool DoubleDotVisible
		{
			get { return uwzglednijKatalogNadrzedny; }
			set { uwzglednijKatalogNadrzedny = value; PobierzZawartoscKatalogu(); }
		}
		[Category("Directory")]
		[Description("The DirectoriesVisible determines if list of directories should be displayed.")]
		public bool DirectoriesVisible
		{
			get { return uwzglednijKatalogi; }
			set { uwzglednijKatalogi = value; PobierzZawartoscKatalogu(); }
		}
		[Category("Directory")]
		[Description("The FilesVisible determines if list of files should be displayed.")]
		public bool FilesVisible
		{
			get { return uwzglednijPliki; }
			set { uwzglednijPliki = value; PobierzZawartoscKatalogu(); }
		}
		[Category("Directory")]
		[Description("The DrivesVisible determines if list of drives should be displayed.")]
		public bool DrivesVisible
		{
			get { return uwzglednijDyski; }
			set { uwzglednijDyski = value; PobierzZawartoscKatalogu(); }
		}
		[Category("Directory")]
		[Description("The DirectoryChangeAllowed determines if user can change current directory by double-clicking on directory in the list.")]
		public bool DirectoryChangeAllowed
		{
			get { return mozliweZmienianieKatalogow; }
			set { mozliweZmienianieKatalogow = value; }
		}
		[Category("Directory")]
		[Description("The FileName expose the full path and filename to selected item.")]
		public string FileName
		{
			/* dwie kropki dodaja przesuniecie, aby indeksy zgadzaly sie z indeksami na liscie katalogow i plikow 
			 * przy czym piewrszej kropki na liscie moze nie byc */
			get
			{ 
				// Example with [..], 3 directories and 2 files: SelectedIndex 5 gives i=4, k=3,
				// p=5, which selects listaPlikow[1]. SelectedIndex 6 gives i=5 >= p, which selects
				// listaDyskow[0].
				int przesuniecie = pokazujDwieKropki && uwzglednijKatalogi ? 1 : 0;
				int i = listBox1.SelectedIndex - przesuniecie;
				int k = uwzglednijKatalogi ? listaKatalogow.Length : 0;
				int p = k + (uwzglednijPliki ? listaPlikow.Length : 0);
				string fileName = null;
				if (i == -1 && przesuniecie == 1)
					fileName = sciezkaKatalogu + "\\..";
				if (i >= 0 && i < k)
					fileName = listaKatalogow[i];
				if (i >= k && i < p)
					fileName = listaPlikow[i-k];
				if (i >= p)
					fileName = listaDyskow[i-p];
				// With nothing selected, SelectedIndex is -1, so i is -1 or -2 and no branch
				// matches when there is no parent entry; the result is an empty string.
				// GetFullPath resolves the \.. suffix to the parent's absolute path and resolves a
				// relative DirectoryPath against the process current directory.
				return fileName == null ? "" : Path.GetFullPath(fileName);
			}
		}
		/// <summary>
		/// Set by a left press and cleared on release or once a drag is detected, so MouseDrag
		/// fires at most once per press.
		/// </summary>
		private bool mouseClicked = false;
		private System.Drawing.Point mouseClickedPos;

		[Category("Directory")]
		[Description("The DirectoryWatchingEnabled determines if files and subdirectories list is automatically uptadated.")]
		public bool DirectoryWatchingEnabled
		{
			get
			{
				return wartownik.EnableRaisingEvents;
			}
			set
			{
				// Enabling triggers a rebuild, because changes made while events were off were not
				// seen.
				wartownik.EnableRaisingEvents = value;
				if (wartownik.EnableRaisingEvents)
					PobierzZawartoscKatalogu();
			}
		}
		#endregion
		#region FileListBox events
		[Category("Directory")]
		[Description("Occures when file selectecion is changed.")]
		public event SelectedFileChangedEventHandler SelectedFileChanged;
		[Category("Directory")]
		[Description("Occures when directory presented in component is changed.")]
		public event SelectedFileChangedEventHandler DirectoryPathChanged;
		[Category("Directory")]
		[Description("Occures when one of the files in the list is double clicked.")]
		public event FileDoubleClickedEventHandler FileDoubleClicked;
		[Category("Mouse")]
		[Description("Occures when the mouse is moved number of pixels determined by DragDistance with left button pressed.")]
		public event System.Windows.Forms.MouseEventHandler MouseDrag;
		[Category("Drag Drop")]
		[Description("Occures when user has begun to drag the file in the list.")]
		public event FileDoubleClickedEventHandler StartDrag;
		public delegate void FileDoubleClickedEventHandler(object sender, System.EventArgs e, string fileName);
		public delegate void SelectedFileChangedEventHandler(object sender, System.EventArgs e);
		#endregion

		#region basic
		public FileListBox()
		{
			InitializeComponent();
			// The order is required: listBox1 must exist before the list is filled, and the
			// watcher needs the path that the first rebuild defaults to the current directory.
			PobierzZawartoscKatalogu();
			UstawWartownika();
		}
		#endregion
		#region refreshing focus on the current directory
		private void PobierzZawartoscKatalogu()
		{
			if (sciezkaKatalogu == null)
				sciezkaKatalogu = Directory.GetCurrentDirectory();
			
			if (!Directory.Exists(sciezkaKatalogu))
				throw new Exception("Katalog " + sciezkaKatalogu + " nie istnieje!");

            // At a root such as C:\ the path equals its own root, so no parent entry is shown.
            pokazujDwieKropki = sciezkaKatalogu != Path.GetPathRoot(sciezkaKatalogu) && uwzglednijKatalogNadrzedny;

            // All groups are refilled from scratch, so the items and the arrays never drift apart
            // in index.
            listBox1.Items.Clear();

            if (uwzglednijKatalogi)
            {
            	if (pokazujDwieKropki)
		            listBox1.Items.Add("[..]");
				listaKatalogow = Directory.GetDirectories(sciezkaKatalogu);
				// The array is sorted before items are added, so item n after [..] corresponds to
				// listaKatalogow[n].
				Array.Sort(listaKatalogow);
				foreach(string i in listaKatalogow)
					listBox1.Items.Add("[" + Path.GetFileName(i) + "]");
			}

			if (uwzglednijPliki)
			{
				listaPlikow = Directory.GetFiles(sciezkaKatalogu);
				// When a mask is set, the unfiltered listing above is replaced by the filtered
				// one.
				if (filtr != null) listaPlikow = Directory.GetFiles(sciezkaKatalogu, filtr);
				Array.Sort(listaPlikow);
				foreach(string i in listaPlikow)
					listBox1.Items.Add(Path.GetFileName(i));
			}


			if (uwzglednijDyski)
			{
				listaDyskow = Directory.GetLogicalDrives();
				foreach(string i in listaDyskow)
					listBox1.Items.Add("<" + i.Substring(0, Math.Min(2, i.Length)) + ">");
			}
		}
		public override void Refresh()
		{
			base.Refresh();
			// The base class repaints, and then the list is reread from disk.
			PobierzZawartoscKatalogu();
		}
		#endregion
		#region  UstawWartownika()
		private void UstawWartownika()
		{
            // Only the first call creates the watcher. Later directory changes update
            // wartownik.Path directly.
            if (wartownik == null)
            {
                wartownik = new FileSystemWatcher();
                wartownik.Path = sciezkaKatalogu;
                // The handlers rebuild the list, so they must run on the control's thread.
                wartownik.SynchronizingObject = this;
                // Only name-level changes are watched, since the list shows names and nothing
                // about file contents.
                wartownik.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
                wartownik.Changed += new FileSystemEventHandler(PrzyZmianie);
                wartownik.Created += new FileSystemEventHandler(PrzyZmianie);
                wartownik.Deleted += new FileSystemEventHandler(PrzyZmianie);
                wartownik.Renamed += new RenamedEventHandler(PrzyZmianie_Renamed);
                wartownik.EnableRaisingEvents = true;
            }

        }
		private void PrzyZmianie(Object source, FileSystemEventArgs e)
		{
			// Every event clears and refills the whole list, so the current selection is lost.
			PobierzZawartoscKatalogu();
		}
		private void PrzyZmianie_Renamed(Object source, RenamedEventArgs e)
		{
			PobierzZawartoscKatalogu();
		}
		#endregion


		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.ItemHeight = 16;
			this.listBox1.Location = new System.Drawing.Point(0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(150, 148);
			this.listBox1.TabIndex = 0;
			this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
			this.listBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDown);
			this.listBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBox1_KeyPress);
			this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
			this.listBox1.MouseHover += new System.EventHandler(this.listBox1_MouseHover);
			this.listBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyUp);
			this.listBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseUp);
			this.listBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseMove);
			this.listBox1.MouseEnter += new System.EventHandler(this.listBox1_MouseEnter);
			this.listBox1.MouseLeave += new System.EventHandler(this.listBox1_MouseLeave);
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// FileListBox
			// 
			this.Controls.Add(this.listBox1);
			this.Name = "FileListBox";
			this.ResumeLayout(false);

		}

		#region (stubs of EventHandlers) Button Handlers
		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			// The control's own DoubleClick event is raised for every double-click before any
			// navigation or file handling.
			OnDoubleClick(e);
			int przesuniecie = pokazujDwieKropki && uwzglednijKatalogi ? 1 : 0;
			int i = listBox1.SelectedIndex - przesuniecie;
			int k = uwzglednijKatalogi ? listaKatalogow.Length : 0;
			int p = k + (uwzglednijPliki ? listaPlikow.Length : 0);
			string fileName = null;
			if (i == -1 && przesuniecie == 1) // jezeli wybrano sciezke .. to trzeba odpowiednio przeliczyc sciezke ..
				fileName = sciezkaKatalogu + "\\..";
			if (i >= 0 && i < k)
				fileName = listaKatalogow[i];
			if (i >= p)
				fileName = listaDyskow[i-p];

			// Directory.Exists skips drives that are not ready and paths removed since the last
			// rebuild. GetFullPath turns the [..] suffix into the real parent before the path is
			// stored.
			if (fileName != null && Directory.Exists(fileName) && mozliweZmienianieKatalogow)
			{
				sciezkaKatalogu = Path.GetFullPath(fileName);
				PobierzZawartoscKatalogu();
				OnDirectoryPathChanged(this, e);
				wartownik.Path = sciezkaKatalogu;
			}
			// The index ranges do not overlap, so one double-click either navigates or reports a
			// file, never both. i, k and p still describe the lists from before any navigation.
			fileName = null;
			if (i >= k && i < p)
				fileName = listaPlikow[i-k];
			if (fileName != null && File.Exists(fileName))
			{
				OnFileDoubleClicked(this, e, Path.GetFullPath(fileName));
			}
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The inner selection change is surfaced as a Click on the control and then as
			// SelectedFileChanged.
			OnClick(e);
			OnSelectedFileChanged(sender, e);
		}
		#endregion
		#region event handlers and calling methods
		/// <summary>
		/// The sender argument is ignored and the control itself is reported as sender, as in the
		/// other On methods here.
		/// </summary>
		protected virtual void OnSelectedFileChanged(object sender, EventArgs e)
		{
			if (SelectedFileChanged != null)
				SelectedFileChanged(this, e);
		}
		protected virtual void OnDirectoryPathChanged(object sender, EventArgs e)
		{
			if (DirectoryPathChanged != null)
				DirectoryPathChanged(this, e);
		}
		protected virtual void OnFileDoubleClicked(object sender, System.EventArgs e, string fileName)
		{
			if (FileDoubleClicked != null)
				FileDoubleClicked(this, e, fileName);
		}
		/// <summary>
		/// These forwarders re-raise the inner list box's input events on the user control, so
		/// handlers attached to the control receive them.
		/// </summary>
		private void listBox1_MouseEnter(object sender, System.EventArgs e)
		{
			OnMouseEnter(e);
		}

		private void listBox1_MouseHover(object sender, System.EventArgs e)
		{
			OnMouseHover(e);
		}

		private void listBox1_MouseLeave(object sender, System.EventArgs e)
		{
			OnMouseLeave(e);
		}

		private void listBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void listBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void listBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyUp(e);
		}
		#endregion

		private void listBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The control's MouseDown is raised for any button, but only the left button arms drag
			// detection.
			OnMouseDown(e);
			// A left-button press starts drag detection from this point.
			if (e.Button == MouseButtons.Left)
			{
				mouseClicked = true;
				mouseClickedPos = new System.Drawing.Point(e.X, e.Y);
			}
		}

		private void listBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseUp(e);
			mouseClicked = false;
		}

		private void listBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.OnMouseMove(e);
			if (mouseClicked)
			{
				int dx = e.X - mouseClickedPos.X;
				int dy = e.Y - mouseClickedPos.Y;
				// Example: a press at (10,10) and a move to (13,14) give dx=3, dy=4 and d=5, which
				// reaches the default distance of 5.
				double d = Math.Sqrt(dx*dx + dy*dy);
				if (d >= dragDistance)
				{
					OnMouseDrag(sender, e);
					if (startDragAutomatically)
					{
						// StartDrag receives the same FileName that is then handed to DoDragDrop
						// as Copy data. That name is empty when nothing is selected.
						OnStartDrag(sender, e, this.FileName);	
						this.DoDragDrop(this.FileName, DragDropEffects.Copy);
					}
					mouseClicked = false;
				}
			}
		}
		/// <summary>
		/// Called once per press, when the distance threshold is first reached, whether or not an
		/// automatic drag follows.
		/// </summary>
		protected virtual void OnMouseDrag(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (MouseDrag != null)
				MouseDrag(this, e);
		}
		protected virtual void OnStartDrag(object sender, System.EventArgs e, string fileName)
		{
			if (StartDrag != null)
				StartDrag(this, e, fileName);
		}
	}
}
