using System.Drawing;

namespace Deployer.UI
{
    /// <summary>
    /// The step status icons of the deploy tab (pending, success, error). The tool's image files
    /// did not come with it: each icon is a blank 16x16 placeholder, its state kept in the step's
    /// Tag and message.
    /// </summary>
    internal static class Images
    {
        private static Bitmap mPending, mSuccess, mError;

        internal static Bitmap pending { get { return mPending ?? (mPending = new Bitmap(16, 16)); } }
        internal static Bitmap success { get { return mSuccess ?? (mSuccess = new Bitmap(16, 16)); } }
        internal static Bitmap error { get { return mError ?? (mError = new Bitmap(16, 16)); } }
    }
}
