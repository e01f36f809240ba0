using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// Mono's Windows Forms crashes the test host when two tests make windows on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Slideshow.Tests
{
    public class FrmMainTests : IDisposable
    {
        const string RegSubKey = "Software\\Examplesoft\\Slideshow";
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly List<Form> forms = new List<Form>();

        public FrmMainTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegSubKey, false);
            Directory.CreateDirectory(dir);
            RegFunctions.SaveToReg(Registry.CurrentUser, RegSubKey, "InitialDirectory", dir);
        }

        public void Dispose()
        {
            foreach (Form form in forms)
                form.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>Saves a picture 100 pixels high whose width tells it apart once scaled.</summary>
        string Picture(string name, int width, ImageFormat format)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(width, 100))
                bitmap.Save(path, format);
            return path;
        }

        frmMain Show()
        {
            frmMain form = new frmMain();
            forms.Add(form);
            form.Show();
            return form;
        }

        static ToolStripItem Item(Form form, string name)
        {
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
            return (long)Math.Round((double)image.Width / image.Height);
        }

        /// <summary>Clicks the picture as a person would, and tells which picture is shown then.</summary>
        static long ClickPicture(Form form)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Box(form), new object[] { EventArgs.Empty });
            return Shown(form);
        }

        /// <summary>
        /// Clicks the item while a timer answers each modal dialog that it opens, in turn: it puts the
        /// answer in the dialog's text box and accepts it, or cancels it once the answers run out or
        /// where the answer is null. Returns each dialog's message, or its title where it has none.
        /// </summary>
        static List<string> Answer(ToolStripItem item, params string[] answers)
        {
            List<Form> handled = new List<Form>();
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    if (!dialog.Modal || handled.Contains(dialog))
                        continue;
                    handled.Add(dialog);
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    seen.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                    string answer = handled.Count <= answers.Length ? answers[handled.Count - 1] : null;
                    if (answer == null)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    foreach (Control control in dialog.Controls)
                        if (control is TextBox)
                            control.Text = answer;
                    dialog.AcceptButton.PerformClick();
                    return;
                }
            };
            timer.Start();
            item.PerformClick();
            timer.Dispose();
            return seen;
        }

        [Fact]
        public void StartShowsTheFirstPictureScaledToFit()
        {
            Picture("wide.jpg", 300, ImageFormat.Jpeg);
            Picture("square.bmp", 100, ImageFormat.Bmp);
            frmMain form = Show();

            Item(form, "mnuStart").PerformClick();

            PictureBox box = Box(form);
            Assert.Equal(box.Width, box.Image.Width);
            Assert.Equal(Math.Round(box.Width / 3.0, MidpointRounding.AwayFromZero), box.Image.Height);
            Assert.False(Item(form, "mnuStart").Enabled);
            Assert.True(Item(form, "mnuStop").Enabled);
        }

        [Fact]
        public void ShowSubFoldersDecidesWhetherOpenListsTheDirectSubfolders()
        {
            Picture("own.jpg", 300, ImageFormat.Jpeg);
            Picture(Path.Combine("sub", "inner.bmp"), 100, ImageFormat.Bmp);
            Picture(Path.Combine("sub", "deeper", "deep.gif"), 200, ImageFormat.Gif);
            frmMain form = Show();

            Answer(Item(form, "mnuFOpen"), "");
            Assert.Equal(new long[] { 3, 1, 3 }, new[] { Shown(form), ClickPicture(form), ClickPicture(form) });

            Item(form, "mnuOSubfolders").PerformClick();
            Answer(Item(form, "mnuFOpen"), "");
            Assert.Equal(new long[] { 3, 3 }, new[] { Shown(form), ClickPicture(form) });
        }
    }
}
