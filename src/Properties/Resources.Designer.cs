namespace Slideshow.Properties
{
    /// <summary>
    /// Strongly typed access to the pictures in Resources.resx that the menus show.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Slideshow.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap openHS
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("openHS"); }
        }

        internal static System.Drawing.Bitmap CopyFolderHS
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CopyFolderHS"); }
        }

        internal static System.Drawing.Bitmap Expiration
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Expiration"); }
        }

        internal static System.Drawing.Bitmap Go
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Go"); }
        }

        internal static System.Drawing.Bitmap Stop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Stop"); }
        }
    }
}
