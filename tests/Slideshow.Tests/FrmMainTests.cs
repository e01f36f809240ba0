using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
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
    }
}
