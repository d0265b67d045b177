// Stand-in for the host program's form-control API: only the types and members that DeskKnobControl implements.
using System.Drawing;

namespace LiveForm
{
    public enum GUIDType
    {
        Default
    }

    public interface ILiveControl
    {
        GUIDType GUIDType { get; }
    }

    public interface ILiveFormControl : ILiveControl
    {
        void Hide();
        void Show();
        string Name { get; set; }
        int Top { get; set; }
        int Bottom { get; }
        int Left { get; set; }
        int Right { get; }
        Point Location { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        Rectangle Bounds { set; }
        Size Size { get; set; }
    }

    public interface IAttributes
    {
        string Name { get; set; }
    }
}
