using System;

namespace Bradeto
{
    /// <summary>
    /// Subclasses AxHost solely to call its protected static GetPictureFromIPicture.
    /// </summary>
    internal class PictureConverter : System.Windows.Forms.AxHost
    {
        public PictureConverter()
            : base("")
        {}

        public static unsafe System.Drawing.Image PictureToImage(IPicture* pPict)
        {
            System.Drawing.Image image = null;

            // A null pointer yields a null image rather than an exception.
            if (pPict != null)
            {
                System.IntPtr ipPict = new System.IntPtr((void*) pPict);

                // convert pointer to IUnknown to object
                object iUnk = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(ipPict);
                // convert object (expected to be Ole Picture) to Image object
                image = GetPictureFromIPicture(iUnk);
            }
            return image;	   
        }
	}
}
