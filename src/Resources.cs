using System.Drawing;

namespace DeskKnobControl
{
    /// <summary>
    /// The control's own resources, embedded in the library.
    /// </summary>
    internal static class Resources
    {
        internal static Image RotaryFader
        {
            get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("DeskKnobControl.RotaryFader.png")); }
        }
    }
}
