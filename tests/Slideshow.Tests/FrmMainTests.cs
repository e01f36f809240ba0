/*
 * Tests frmMain by clicking its menus and its picture box and reading back the picture shown and
 * the registry values the form writes. Each test gets a fresh temporary folder and an emptied
 * settings subkey whose InitialDirectory points at that folder. The Picture method writes bitmaps
 * whose aspect ratio encodes which picture they are, and Shown reads that ratio back. Menu items
 * that open modal dialogs are clicked through Answer, which closes those dialogs from a timer so
 * that the blocking click can return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// Mono's Windows Forms crashes the test host when two tests make windows on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Slideshow.Tests
{
    public class FrmMainTests : IDisposable
    {
        /// <summary>
        /// The form's settings are read from and written to this subkey, and it is deleted before
        /// and after each test so no test sees another's settings.
        /// </summary>
        const string RegSubKey = "Software\\Examplesoft\\Slideshow";
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly List<Form> forms = new List<Form>();

        public FrmMainTests()
        {
            // The false argument means no exception is thrown when the subkey does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(RegSubKey, false);
            Directory.CreateDirectory(dir);
            // Written before any form is made, so Start and Open look in this test's own folder.
            Save("InitialDirectory", dir);
        }

        public void Dispose()
        {
            foreach (Form form in forms)
                form.Dispose();
            // The true argument removes the subfolders that some tests create as well.
            Directory.Delete(dir, true);
            Registry.CurrentUser.DeleteSubKeyTree(RegSubKey, false);
        }

        static void Save(string name, object value)
        {
            RegFunctions.SaveToReg(Registry.CurrentUser, RegSubKey, name, value);
        }

        static object Read(string name)
        {
            // With no default given, a missing value comes back as null.
            return RegFunctions.ReadRegKey(Registry.CurrentUser, RegSubKey, name);
        }

        /// <summary>Saves a picture 100 pixels high whose width tells it apart once scaled; pictures are read by their content.</summary>
        void Picture(string name, int width)
        {
            // The name may contain subfolders, and the next line creates them.
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // For example, Picture("wide.jpg", 300) writes a 300 by 100 bitmap that Shown later
            // reports as 3.
            using (Bitmap bitmap = new Bitmap(width, 100))
                bitmap.Save(path);
        }

        /// <summary>
        /// Shows a new main window. The test display has no window manager, so a main window's state
        /// never changes there; in an MDI host, Windows Forms keeps a child's state itself.
        /// </summary>
        frmMain Show(bool inMdiHost = false)
        {
            // Each form is added to the list before it is shown, so Dispose cleans it up even if a
            // test fails.
            frmMain form = new frmMain();
            forms.Add(form);
            if (inMdiHost)
            {
                // The host is shown before the child is attached, and the child is shown after it
                // is attached.
                Form host = new Form { IsMdiContainer = true };
                forms.Add(host);
                host.Show();
                form.MdiParent = host;
            }
            form.Show();
            return form;
        }

        static ToolStripItem Item(Form form, string name)
        {
            // Only top-level menus and their direct drop-down items are searched, and an unknown
            // name throws.
            foreach (ToolStripMenuItem menu in form.MainMenuStrip.Items)
                if (menu.Name == name || menu.DropDownItems.ContainsKey(name))
                    return menu.Name == name ? menu : menu.DropDownItems[name];
            throw new ArgumentException(name);
        }

        static PictureBox Box(Form form)
        {
            return (PictureBox)form.Controls["pictureBox1"];
        }

        /// <summary>Width over height of the shown picture, rounded: the width given to Picture in hundreds.</summary>
        static long Shown(Form form)
        {
            Image image = Box(form).Image;
            // A 300-wide picture stretched to a 600-wide box keeps the ratio 3.0, so this returns
            // 3; the 100- and 200-wide pictures give 1 and 2.
            return (long)Math.Round((double)image.Width / image.Height);
        }

        /// <summary>Clicks the picture as a person would, and tells which picture is shown then.</summary>
        static long ClickPicture(Form form)
        {
            // PictureBox has no public way to raise Click, so the protected OnClick method is
            // called through reflection.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Box(form), new object[] { EventArgs.Empty });
            return Shown(form);
        }

        /// <summary>Lets the window's timer run until the shown picture changes, for at most two seconds.</summary>
        static long Wait(Form form)
        {
            long first = Shown(form);
            Stopwatch watch = Stopwatch.StartNew();
            while (Shown(form) == first && watch.ElapsedMilliseconds < 2000)
            {
                // DoEvents pumps messages on this thread so that the form's Windows Forms timer
                // can tick.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // If no change comes within two seconds, this returns the unchanged value, which is
            // how the tests show that a stopped show stays put.
            return Shown(form);
        }

        /// <summary>
        /// Clicks the item while a timer answers each modal dialog that it opens, in turn: it puts the
        /// answer in the dialog's text box and accepts it, or cancels it once the answers run out or
        /// where the answer is null. Returns each dialog's message, or its title where it has none.
        /// </summary>
        static List<string> Answer(ToolStripItem item, params string[] answers)
        {
            // Keeps track of dialogs already handled, so a dialog that is still open on the next
            // tick is not answered a second time.
            List<Form> handled = new List<Form>();
            List<string> seen = new List<string>();
            // A Windows Forms timer ticks on this thread inside the modal loop that PerformClick
            // enters, and that loop is the only place the dialogs can be answered.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    if (!dialog.Modal || handled.Contains(dialog))
                        continue;
                    handled.Add(dialog);
                    // When the dialog's type has a private msgbox_text field, that field is read
                    // as the message; other dialogs, such as the folder browser, report their
                    // title.
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    seen.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                    // After the Add, handled.Count is the dialog's position starting at 1. With
                    // the answers "" and null, the first dialog is accepted, the second is
                    // cancelled, and any further dialog is cancelled too.
                    string answer = handled.Count <= answers.Length ? answers[handled.Count - 1] : null;
                    if (answer == null)
                    {
                        // Setting DialogResult on a modal form closes it. Only one dialog is
                        // handled per tick, so a dialog opened after this one is found on a later
                        // tick.
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    // Only direct child text boxes are filled in, and a message box has none, so
                    // "" simply accepts it.
                    foreach (Control control in dialog.Controls)
                        if (control is TextBox)
                            control.Text = answer;
                    dialog.AcceptButton.PerformClick();
                    return;
                }
            };
            timer.Start();
            // This call returns only after every modal dialog that the click opened has closed.
            item.PerformClick();
            timer.Dispose();
            return seen;
        }

        [Fact]
        public void StartUpCentresTheWindowTheFirstTimeAndRestoresTheSavedState()
        {
            frmMain form = Show();
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            // With no saved position, the form centres itself in the primary screen's working
            // area, using integer halves.
            Assert.Equal(new Point(screen.Width / 2 - form.Width / 2, screen.Height / 2 - form.Height / 2), form.Location);

            // The state is stored as the number of the enum value, and 2 is Maximized.
            Save("WindowState", 2);
            Assert.Equal(FormWindowState.Maximized, Show(true).WindowState);
        }

        [Fact]
        public void StartShowsTheFirstPictureScaledToFit()
        {
            Picture("wide.jpg", 300);
            Picture("square.bmp", 100);
            frmMain form = Show();

            Item(form, "mnuStart").PerformClick();

            PictureBox box = Box(form);
            Assert.Equal(box.Width, box.Image.Width);
            // For example, a 600-wide box should hold a 600 by 200 image.
            Assert.Equal(Math.Round(box.Width / 3.0, MidpointRounding.AwayFromZero), box.Image.Height);
            // Start disables itself and enables Stop.
            Assert.False(Item(form, "mnuStart").Enabled);
            Assert.True(Item(form, "mnuStop").Enabled);
        }

        [Fact]
        public void StartWithoutPicturesSaysSoAndOpensTheFolderDialog()
        {
            frmMain form = Show();

            // The first dialog is the message, which is accepted. The second is the folder
            // browser, which is cancelled, so Start stays enabled.
            List<string> seen = Answer(Item(form, "mnuStart"), "", null);

            Assert.Equal(new[] { "Please select a folder containing images to view.", "Browse For Folder" }, seen);
            Assert.True(Item(form, "mnuStart").Enabled);
        }

        [Fact]
        public void TheShowMovesOnAtEachTickAndClickAndWrapsToTheFirst()
        {
            Picture("wide.jpg", 300);
            Picture("square.bmp", 100);
            // A 100 ms delay lets Wait see a tick well within its two seconds.
            Save("TimeSpan", 100);
            frmMain form = Show();

            // wide.jpg is expected first even though its name sorts after square.bmp.
            Item(form, "mnuStart").PerformClick();
            Assert.Equal(3, Shown(form));
            Assert.Equal(1, Wait(form));
            Item(form, "mnuStop").PerformClick();
            // A click moves on from the last picture and wraps around to the first, which is 3.
            Assert.Equal(3, ClickPicture(form));
        }

        [Fact]
        public void AMinimizedWindowHoldsItsPlace()
        {
            Picture("wide.jpg", 300);
            Picture("square.bmp", 100);
            frmMain form = Show(true);
            Item(form, "mnuStart").PerformClick();
            Rectangle bounds = form.Bounds;

            form.WindowState = FormWindowState.Minimized;
            // A click while minimized leaves the first picture in place, and the next click after
            // the window is restored moves on to 1.
            Assert.Equal(3, ClickPicture(form));
            form.WindowState = FormWindowState.Normal;
            // Mono's MDI host leaves a restored child at its minimized size.
            form.Bounds = bounds;
            Assert.Equal(1, ClickPicture(form));
        }

        [Fact]
        public void StopHoldsThePictureAndEnablesStart()
        {
            Picture("wide.jpg", 300);
            Picture("square.bmp", 100);
            Save("TimeSpan", 100);
            frmMain form = Show();
            Item(form, "mnuStart").PerformClick();

            Item(form, "mnuStop").PerformClick();

            // With a 100 ms delay, Wait runs its full two seconds and still sees 3, so no tick
            // advanced the show after Stop.
            Assert.Equal(3, Wait(form));
            Assert.True(Item(form, "mnuStart").Enabled);
            Assert.False(Item(form, "mnuStop").Enabled);
        }

        [Fact]
        public void OpenListsTheChosenFolderThenItsSubfoldersAndStarts()
        {
            // old.gif sits outside the chosen folder, and notes.txt is not a picture, so neither
            // should be shown.
            Picture("old.gif", 400);
            Picture(Path.Combine("chosen", "second.tiff"), 100);
            Picture(Path.Combine("chosen", "first.jpeg"), 300);
            Picture(Path.Combine("chosen", "sub", "third.bmp"), 200);
            File.WriteAllText(Path.Combine(dir, "chosen", "notes.txt"), "not a picture");
            frmMain form = Show();
            string chosen = Path.Combine(dir, "chosen");
            Save("InitialDirectory", chosen);

            // Accepting the folder browser keeps the chosen folder as its selection, and that
            // folder is then written back to InitialDirectory.
            Assert.Equal(new[] { "Browse For Folder" }, Answer(Item(form, "mnuFOpen"), ""));

            Assert.Equal(chosen, Read("InitialDirectory"));
            // Open starts the show, so Start is disabled afterwards.
            Assert.False(Item(form, "mnuStart").Enabled);
            // The order is first.jpeg, then second.tiff, then sub/third.bmp, and then it wraps
            // back to first.jpeg.
            Assert.Equal(new long[] { 3, 1, 2, 3 }, new[] { Shown(form), ClickPicture(form), ClickPicture(form), ClickPicture(form) });
        }

        [Fact]
        public void ShowSubFoldersDecidesWhetherOpenListsTheDirectSubfolders()
        {
            Picture("own.jpg", 300);
            Picture(Path.Combine("sub", "inner.bmp"), 100);
            Picture(Path.Combine("sub", "deeper", "deep.gif"), 200);
            frmMain form = Show();

            Answer(Item(form, "mnuFOpen"), "");
            // By default, sub/inner.bmp is listed and sub/deeper/deep.gif is not.
            Assert.Equal(new long[] { 3, 1, 3 }, new[] { Shown(form), ClickPicture(form), ClickPicture(form) });

            // Toggling this option makes Open list only own.jpg, so a click stays on 3.
            Item(form, "mnuOSubfolders").PerformClick();
            Answer(Item(form, "mnuFOpen"), "");
            Assert.Equal(new long[] { 3, 3 }, new[] { Shown(form), ClickPicture(form) });
        }

        [Fact]
        public void SetTimespanStoresTheSecondsAsMillisecondsAndLeavesTheShowStopped()
        {
            Picture("wide.jpg", 300);
            frmMain form = Show();
            Item(form, "mnuStart").PerformClick();

            Answer(Item(form, "mnuOTimespan"), "3");

            // Three seconds are stored as the string "3000", and changing the delay stops the
            // show, which enables Start again.
            Assert.Equal("3000", Read("TimeSpan"));
            Assert.True(Item(form, "mnuStart").Enabled);
        }

        [Fact]
        public void SetTimespanKeepsTheStoredDelayForANonNumericAnswer()
        {
            Save("TimeSpan", "2000");
            frmMain form = Show();

            // "soon" does not parse as a number, so the stored "2000" is left as it was.
            Answer(Item(form, "mnuOTimespan"), "soon");

            Assert.Equal("2000", Read("TimeSpan"));
        }

        [Fact]
        public void AboutTellsTheVersionAndAuthor()
        {
            frmMain form = Show();

            Assert.Equal(new[] { "Slideshow v" + form.ProductVersion + " - by Sam Porter" }, Answer(Item(form, "mnuAbout"), ""));
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            Picture("wide.jpg", 300);
            frmMain form = Show();
            Item(form, "mnuStart").PerformClick();

            // Exit closes and disposes the form even while the show is running.
            Item(form, "mnuFExit").PerformClick();

            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void TheEndOfAMoveAndClosingSaveThePlaceThatTheNextStartRestores()
        {
            frmMain form = Show();
            form.Location = new Point(20, 30);
            // Setting Location in code raises no ResizeEnd, so OnResizeEnd is called through
            // reflection, and that call saves X.
            typeof(Form).GetMethod("OnResizeEnd", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Assert.Equal(20, Convert.ToInt32(Read("X")));

            form.Size = new Size(400, 300);
            form.Close();

            // Closing saves the size as well, and a new window starts with the saved bounds.
            Assert.Equal(new Rectangle(20, 30, 400, 300), Show().Bounds);
        }

        [Fact]
        public void AMaximizedWindowKeepsItsNormalBoundsOnRecord()
        {
            frmMain form = Show(true);
            form.WindowState = FormWindowState.Maximized;

            form.Close();

            // Closing while maximized writes no X value, only a WindowState of 2.
            Assert.Null(Read("X"));
            Assert.Equal(2, Convert.ToInt32(Read("WindowState")));
        }

        [Fact]
        public void ReadRegKeyGivesTheDefaultForAMissingKeyOrValue()
        {
            // The default comes back both when the subkey is missing and, on the next line, when
            // only the value is missing.
            Assert.Equal(7, RegFunctions.ReadRegKey(Registry.CurrentUser, RegSubKey + "\\Missing", "X", 7));
            Assert.Equal(7, RegFunctions.ReadRegKey(Registry.CurrentUser, RegSubKey, "X", 7));
        }
    }
}
