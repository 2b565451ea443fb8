/*
 * Tests a FileListBox by driving its inner ListBox: each test gets a fresh instance and a
 * temporary folder with two subfolders and three files, sets the list's selection or calls its
 * protected event methods through reflection, and checks what the control lists and reports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileListBox_Demo;
using Xunit;

public class FileListBoxTests : IDisposable
{
    /// <summary>
    /// A random name, so each test instance, which xUnit creates per test, has its own folder.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly FileListBox box = new FileListBox();
    private readonly ListBox list;

    public FileListBoxTests()
    {
        // Created out of alphabetical order, so the expected listings prove the control sorts
        // them.
        Directory.CreateDirectory(Path.Combine(dir, "b"));
        Directory.CreateDirectory(Path.Combine(dir, "a"));
        foreach (string name in new[] { "y.txt", "x.txt", "z.log" })
            File.WriteAllText(Path.Combine(dir, name), name);
        box.DirectoryPath = dir;
        // Relies on the list being the control's first child.
        list = (ListBox)box.Controls[0];
    }

    public void Dispose()
    {
        box.Dispose();
        Directory.Delete(dir, true);
    }

    private string[] Items()
    {
        return list.Items.Cast<string>().ToArray();
    }

    private void Raise(string method, EventArgs e)
    {
        // Calls a protected Control method such as OnDoubleClick on the inner list, standing in
        // for real input.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
    }

    /// <summary>
    /// Pumps messages every 20 ms until the condition holds or time runs out, then checks once
    /// more.
    /// </summary>
    private bool PumpUntil(Func<bool> condition, int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return condition();
    }

    [Fact]
    public void ListsParentFoldersFilesThenDrivesAndHonoursItsSwitches()
    {
        // Order: parent entry, bracketed folders, files, then one entry per logical drive.
        Assert.Equal(new[] { "[..]", "[a]", "[b]", "x.txt", "y.txt", "z.log" }, Items().Take(6));
        Assert.Equal(Directory.GetLogicalDrives().Length, Items().Length - 6);
        Assert.Contains("</>", Items());

        box.DrivesVisible = false;
        box.Filter = "*.txt";
        Assert.Equal(new[] { "[..]", "[a]", "[b]", "x.txt", "y.txt" }, Items());
        box.DoubleDotVisible = false;
        Assert.Equal(new[] { "[a]", "[b]", "x.txt", "y.txt" }, Items());
        box.DirectoriesVisible = false;
        Assert.Equal(new[] { "x.txt", "y.txt" }, Items());
        box.DirectoriesVisible = true;
        box.FilesVisible = false;
        Assert.Equal(new[] { "[a]", "[b]" }, Items());

        box.DoubleDotVisible = true;
        // At a drive root no parent entry appears, even while it is enabled.
        box.DirectoryPath = Path.GetPathRoot(dir);
        Assert.NotEqual("[..]", Items()[0]);
    }

    [Fact]
    public void FileNameMapsTheSelectionOntoFullPaths()
    {
        int changes = 0;
        box.SelectedFileChanged += delegate { changes++; };
        // Index 0 is the parent entry, which maps to the test folder's parent.
        list.SelectedIndex = 0;
        Assert.Equal(Path.GetDirectoryName(dir), box.FileName);
        Assert.Equal(1, changes);
        list.SelectedIndex = 1;
        Assert.Equal(Path.Combine(dir, "a"), box.FileName);
        list.SelectedIndex = 3;
        Assert.Equal(Path.Combine(dir, "x.txt"), box.FileName);

        // Hiding folders shifts the indices, so index 0 is x.txt; no selection yields an empty
        // string.
        box.DirectoriesVisible = false;
        list.SelectedIndex = 0;
        Assert.Equal(Path.Combine(dir, "x.txt"), box.FileName);
        list.SelectedIndex = -1;
        Assert.Equal("", box.FileName);
    }

    [Fact]
    public void DoubleClickMovesIntoFoldersAndReportsFiles()
    {
        int moves = 0;
        string clicked = null;
        box.DirectoryPathChanged += delegate { moves++; };
        box.FileDoubleClicked += delegate(object sender, EventArgs e, string fileName) { clicked = fileName; };

        // Entering [a] and then choosing its parent entry at index 0 returns to the test folder,
        // counting two moves.
        list.SelectedIndex = 1;
        Raise("OnDoubleClick", EventArgs.Empty);
        Assert.Equal(Path.Combine(dir, "a"), box.DirectoryPath);
        list.SelectedIndex = 0;
        Raise("OnDoubleClick", EventArgs.Empty);
        Assert.Equal(dir, box.DirectoryPath);
        Assert.Equal(2, moves);

        box.DirectoryChangeAllowed = false;
        list.SelectedIndex = 1;
        Raise("OnDoubleClick", EventArgs.Empty);
        Assert.Equal(dir, box.DirectoryPath);
        Assert.Equal(2, moves);

        // Index 4 is y.txt; double-clicking a file reports its full path without moving.
        list.SelectedIndex = 4;
        Raise("OnDoubleClick", EventArgs.Empty);
        Assert.Equal(Path.Combine(dir, "y.txt"), clicked);
        Assert.Equal(dir, box.DirectoryPath);
    }

    [Fact]
    public void MissingDirectoryThrowsAndKeepsThePreviousOne()
    {
        int moves = 0;
        box.DirectoryPathChanged += delegate { moves++; };
        // Throws<Exception> matches only that exact type; the old folder stays current, raising no
        // event, and is still listed after a filter change.
        Assert.Throws<Exception>(() => box.DirectoryPath = Path.Combine(dir, "missing"));
        Assert.Equal(0, moves);
        Assert.Equal(dir, box.DirectoryPath);
        box.Filter = "*.txt";
        Assert.Contains("x.txt", Items());
    }

    [Fact]
    public void WatchingPicksUpNewFilesOnlyWhileEnabled()
    {
        box.CreateControl();
        box.DirectoryWatchingEnabled = false;
        File.WriteAllText(Path.Combine(dir, "w1.txt"), "");
        // While watching is off, a new file stays unlisted through a second of pumping; once it is
        // back on, the file is listed at once.
        Assert.False(PumpUntil(() => Items().Contains("w1.txt"), 1000));
        box.DirectoryWatchingEnabled = true;
        Assert.Contains("w1.txt", Items());

        File.WriteAllText(Path.Combine(dir, "w2.txt"), "");
        // Sleeping without pumping leaves w2.txt unlisted, so the update arrives only through the
        // message loop.
        System.Threading.Thread.Sleep(2000);
        Assert.DoesNotContain("w2.txt", Items());
        Assert.True(PumpUntil(() => Items().Contains("w2.txt"), 10000));
    }

    [Fact]
    public void MouseDragFiresOnceAfterDragDistanceWithLeftButton()
    {
        int drags = 0;
        box.MouseDrag += delegate { drags++; };
        // From (10,10), a 2 px move each way is expected to stay within the drag distance, a 3 by
        // 4 px move to exceed it, and the move to (30,30) to add nothing.
        Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        Raise("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 12, 12, 0));
        Assert.Equal(0, drags);
        Raise("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 13, 14, 0));
        Raise("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 30, 0));
        Assert.Equal(1, drags);

        // A right-button press and move never raise MouseDrag.
        Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
        Raise("OnMouseMove", new MouseEventArgs(MouseButtons.Right, 0, 30, 30, 0));
        Assert.Equal(1, drags);
    }
}
