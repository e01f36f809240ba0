/*
 * Runs a timed slideshow of the pictures in a chosen folder, and optionally its direct subfolders,
 * in a window whose position and size persist in the registry. Loading fills tnImages with one
 * child node per file path, and tnCurrent is the cursor that SetImage moves forward, wrapping to
 * the first, before ScaleImage fits the picture to the picture box. The timer, created lazily by
 * InitTimer, calls SetImage on every tick, and a click on the picture advances it by hand. Start,
 * Open and Timespan each stop the show first through PerformClick, and the last folder and the
 * delay are read back from the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Slideshow
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Registry location shared by the window position, the folder and the TimeSpan values.
        /// </summary>
        RegistryKey ParentKey = Registry.CurrentUser;
        string RegSubKey = "Software\\Examplesoft\\Slideshow";
        string RegValue = "InitialDirectory";
        string sInitialDirectory = null;

        /// <summary>
        /// Used only as a flat list: its children hold full file paths in their Text, in load
        /// order.
        /// </summary>
        TreeNode tnImages = new TreeNode();
        /// <summary>
        /// Cursor into tnImages; SetImage moves it one node forward before showing that picture.
        /// </summary>
        TreeNode tnCurrent = null;

        /// <summary>
        /// Null until the first Start or Timespan command calls InitTimer.
        /// </summary>
        Timer scrollTimer = null;
        
        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            RegFunctions.SetPosition(ParentKey, RegSubKey, this);

            // Falls back to the user's Pictures folder when no folder has been saved.
            sInitialDirectory = (string)RegFunctions.ReadRegKey(ParentKey, RegSubKey, RegValue, Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));

            tnCurrent = new TreeNode();
            
            LoadDirectories(sInitialDirectory);
            // Parking the cursor on the last node makes the first SetImage wrap to the first
            // picture; with no pictures it is null, which SetImage never reaches because it checks
            // the count first.
            tnCurrent = tnImages.LastNode;
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            RegFunctions.SavePosition(ParentKey, RegSubKey, this);

            EndSlideShow();
        }

        private void frmMain_ResizeEnd(object sender, EventArgs e)
        {
            RegFunctions.SavePosition(ParentKey, RegSubKey, this);
        }

        private void mnuFOpen_Click(object sender, EventArgs e)
        {
            // Stops the show before the modal dialog opens, so no tick changes the picture while
            // it is shown.
            mnuStop.PerformClick();
            
	        FolderBrowserDialog dlgOpen = new FolderBrowserDialog();
            dlgOpen.RootFolder = Environment.SpecialFolder.Desktop;
            dlgOpen.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            // The saved folder overrides the Pictures default set just above.
            sInitialDirectory = (string)RegFunctions.ReadRegKey(ParentKey, RegSubKey, RegValue, Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
            dlgOpen.SelectedPath = sInitialDirectory;
            
            if (dlgOpen.ShowDialog() == DialogResult.OK)
	        {
		        sInitialDirectory = dlgOpen.SelectedPath;
                RegFunctions.SaveToReg(ParentKey, RegSubKey, RegValue, sInitialDirectory);

                // The list is rebuilt from scratch, and Start then shows the first picture of the
                // new folder.
                tnImages.Nodes.Clear();
                LoadDirectories(sInitialDirectory);
                tnCurrent = tnImages.LastNode;

                mnuStart.PerformClick();
            }
        }

        private void mnuFExit_Click(object sender, EventArgs e)
        {
            // Stop throws when no timer exists yet; that case is ignored and Close still runs,
            // which raises FormClosing.
            try
            {
                scrollTimer.Stop();
            }
            catch { }

            if (scrollTimer != null)
            {
                scrollTimer.Dispose();
            }

            Close();
        }

        private void InitTimer()
        {
            if (scrollTimer == null)
            {
                scrollTimer = new Timer();
                scrollTimer.Tick += new EventHandler(scrollTimer_Tick);
                // The saved TimeSpan is in milliseconds, and 5000 is used when none is stored; a
                // string value is parsed by Convert.ToInt32.
                scrollTimer.Interval = Convert.ToInt32(RegFunctions.ReadRegKey(ParentKey, RegSubKey, "TimeSpan", 5000));
            }
        }
        
        private void mnuOTimespan_Click(object sender, EventArgs e)
        {
            mnuStop.PerformClick();

            int xPos;
	        int yPos;
	        int newInterval;

	        if (scrollTimer == null) 
	        { 
		        InitTimer(); 
	        }

	        // Reloads the saved delay, so a cancelled or invalid entry leaves the timer at the
	        // stored value.
	        scrollTimer.Interval = Convert.ToInt32(RegFunctions.ReadRegKey(ParentKey, RegSubKey, "TimeSpan", 5000));
	        xPos = mnuOTimespan.Bounds.X;
	        // The input box is placed from the menu item's bounds, one item height lower.
	        yPos = mnuOTimespan.Bounds.Y + mnuOTimespan.Height;
	        int.TryParse(Microsoft.VisualBasic.Interaction.InputBox("Enter the number of seconds to pause on each picture", "Delay time", "5", xPos, yPos), out newInterval);

	        // TryParse leaves 0 on empty, cancelled or non-numeric input, so only a positive
	        // number changes the delay; 3 becomes 3000 ms, saved as the string "3000".
	        if (newInterval > 0)
	        {
		        scrollTimer.Interval = newInterval * 1000;
                RegFunctions.SaveToReg(ParentKey, RegSubKey, "TimeSpan", scrollTimer.Interval.ToString());
	        }
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Slideshow v" + this.ProductVersion + " - by Sam Porter");
        }

        private void mnuStart_Click(object sender, EventArgs e)
        {
            mnuStop.PerformClick();

            // With no pictures loaded the user is sent to the folder dialog, which clicks Start
            // again when a folder is chosen.
            if (tnImages.Nodes.Count < 1)
            {
                MessageBox.Show("Please select a folder containing images to view.");

                mnuFOpen.PerformClick();
            }
            else
            {
                if (scrollTimer == null) 
                { 
                    InitTimer(); 
                }

                // Shows a picture at once instead of waiting a full interval for the first tick.
                SetImage();
                
                scrollTimer.Start();

                mnuStart.Enabled = false;
                mnuStop.Enabled = true;
            }
        }

        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            SetImage();
        }

        private void mnuStop_Click(object sender, EventArgs e)
        {
            // Before any timer exists Stop fails and the exception is ignored; the menu items are
            // reset either way.
            try
            {
                scrollTimer.Stop();
            }
            catch { }

            mnuStart.Enabled = true;
            mnuStop.Enabled = false;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Each click on the picture advances one picture, whether or not the timer runs.
            SetImage();
        }

        private void BeginSlideShow() 
        {
            scrollTimer.Start();
        }

        private void EndSlideShow() 
        {
            try
            {
                scrollTimer.Stop();
            }
            catch { }
        }

        /// <summary>
        /// Loads the chosen folder, then, while Show Sub Folders is checked, each direct subfolder
        /// one level down; deeper folders are not visited. The root's pictures come first.
        /// </summary>
        private void LoadDirectories(string sPath) 
        {
            LoadImages(sPath);

            if (mnuOSubfolders.Checked && System.IO.Directory.Exists(sPath))
            {
                string[] dirs = System.IO.Directory.GetDirectories(sPath);
                
                foreach(string strDir in dirs)
                {
                    LoadImages(strDir);
                }
            }
        }

        private void LoadImages(string sPath)
        {
	        try
	        {
		        System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(sPath);
		        List<FileInfo> filelist = new List<FileInfo>();

		        filelist.AddRange(dirInfo.GetFiles("*.jpg"));
                filelist.AddRange(dirInfo.GetFiles("*.jpeg"));
                filelist.AddRange(dirInfo.GetFiles("*.bmp"));
                filelist.AddRange(dirInfo.GetFiles("*.gif"));
                // A three-letter pattern also matches longer extensions on Windows, so "*.tif" keeps
                // only .tif files and the .tiff files are listed once, by their own pattern.
                filelist.AddRange(dirInfo.GetFiles("*.tif").Where(file => file.Extension.Equals(".tif", StringComparison.OrdinalIgnoreCase)));
                filelist.AddRange(dirInfo.GetFiles("*.tiff"));

                foreach (FileInfo file in filelist)
                {
                    tnImages.Nodes.Add(new TreeNode(file.FullName));
                }
	        }
	        catch(Exception ex) 
	        {
                MessageBox.Show(ex.Message);
	        }
        }

        private void SetImage()
        {
            try
            {
                // While minimized nothing advances, so the show resumes where it stopped once the
                // window is restored.
                if (WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                if (tnImages != null && tnImages.Nodes.Count > 0)
                {
                    tnCurrent = tnCurrent.NextNode;

                    if (tnCurrent == null)
                    {
                        // Past the last node the show starts over at the first.
                        tnCurrent = tnImages.FirstNode;
                    }

                    // The picture shown before is released once the next one takes its place.
                    Image imgPrevious = pictureBox1.Image;
                    pictureBox1.Image = ScaleImage(tnCurrent.Text, pictureBox1.Width, pictureBox1.Height);
                    if (imgPrevious != null)
                    {
                        imgPrevious.Dispose();
                    }
                    pictureBox1.Refresh();
                    // Lets pending window messages run so the new picture paints before the
                    // handler returns.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns a new bitmap that fits inside Width by Height and keeps the aspect ratio, or
        /// null when the form is minimized or loading fails; SetImage disposes it once the next one
        /// replaces it.
        /// </summary>
        private Bitmap ScaleImage(string sFilePath, int Width, int Height)
        {
            Bitmap imgBit = null;
            Image  imgOrg = null;
            
            double fScale;
            double fWidth;
            double fHeight;
            
            try
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    return imgBit;
                }

                imgOrg = new Bitmap(sFilePath);
                fScale = 1;

                fWidth = Convert.ToDouble(Width) / Convert.ToDouble(imgOrg.Width);
                fHeight = Convert.ToDouble(Height) / Convert.ToDouble(imgOrg.Height);

                // The smaller ratio wins so both sides fit, and pictures smaller than the box are
                // enlarged. Example: a 1000 by 500 picture in a 358 by 240 box gives ratios 0.358
                // and 0.48, so the scale is 0.358 and the bitmap is 358 by 179.
                if (fWidth < fHeight)
                {
                    fScale = fWidth;
                }
                else
                {
                    fScale = fHeight;
                }

                using (Graphics grpWindow = this.CreateGraphics())
                {
                    // The bitmap takes its resolution from the window's Graphics.
                    imgBit = new Bitmap(Convert.ToInt32(Math.Round(imgOrg.Width * fScale, MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(imgOrg.Height * fScale, MidpointRounding.AwayFromZero)), grpWindow);
                }
                using (Graphics grp = Graphics.FromImage(imgBit))
                {
                    // The picture is drawn into a rectangle one pixel smaller than the bitmap on
                    // each axis.
                    grp.DrawImage(imgOrg, 0, 0, imgBit.Width - 1, imgBit.Height - 1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Releases the file, which a Bitmap built from a path keeps locked while it lives,
                // also when scaling fails.
                if (imgOrg != null)
                {
                    imgOrg.Dispose();
                }
            }

            return imgBit;
        }

    }
}
