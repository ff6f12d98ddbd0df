// Strongly typed access to Properties/Resources.resx (the images there are blank placeholders
// for the missing art).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Reporting.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Reporting.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap Report
        {
            get { return (Bitmap)ResourceManager.GetObject("Report", Culture); }
        }

        internal static Bitmap query
        {
            get { return (Bitmap)ResourceManager.GetObject("query", Culture); }
        }

        internal static Bitmap plus_circle
        {
            get { return (Bitmap)ResourceManager.GetObject("plus_circle", Culture); }
        }

        internal static Bitmap disk_black
        {
            get { return (Bitmap)ResourceManager.GetObject("disk_black", Culture); }
        }

        internal static Bitmap saveAll
        {
            get { return (Bitmap)ResourceManager.GetObject("saveAll", Culture); }
        }

        internal static Bitmap cross_circle
        {
            get { return (Bitmap)ResourceManager.GetObject("cross_circle", Culture); }
        }
    }
}
