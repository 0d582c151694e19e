namespace SOLDARIA.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SOLDARIA.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// The selected page badge, filled with RGB 78,166,254 for SetHighlightColor to swap.
        /// </summary>
        internal static Bitmap SelLabelCtrl
        {
            get
            {
                object obj = ResourceManager.GetObject("SelLabelCtrl", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}
