// Stand-in for the outside knob control that DeskKnobControl derives from: a small working rotary knob.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KnobControl
{
    public delegate void ValueChangedEventHandler(object Sender);

    public class KnobControl : UserControl
    {
        // The knob turns through 270 degrees, clockwise from the bottom left.
        const float StartAngle = 135, Sweep = 270;

        int minimum, maximum = 255, position, smallChange = 1, largeChange = 16;
        bool showLargeScale, showSmallScale;

        public event ValueChangedEventHandler ValueChanged;

        public KnobControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public int Value
        {
            get { return position; }
            set
            {
                value = Math.Max(minimum, Math.Min(maximum, value));
                if (position == value)
                    return;
                position = value;
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this);
            }
        }

        public int Minimum
        {
            get { return minimum; }
            set { SetRange(value, Math.Max(maximum, value)); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { SetRange(Math.Min(minimum, value), value); }
        }

        public int SmallChange
        {
            get { return smallChange; }
            set { smallChange = value; Invalidate(); }
        }

        public int LargeChange
        {
            get { return largeChange; }
            set { largeChange = value; Invalidate(); }
        }

        public bool ShowLargeScale
        {
            get { return showLargeScale; }
            set { showLargeScale = value; Invalidate(); }
        }

        public bool ShowSmallScale
        {
            get { return showSmallScale; }
            set { showSmallScale = value; Invalidate(); }
        }

        void SetRange(int newMinimum, int newMaximum)
        {
            minimum = newMinimum;
            maximum = newMaximum;
            Value = position;
            Invalidate();
        }

        float AngleOf(int v)
        {
            return maximum == minimum ? StartAngle : StartAngle + Sweep * (v - minimum) / (maximum - minimum);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float radius = Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 2;
            PointF centre = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            using (Pen pen = new Pen(ForeColor, 2))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                if (showSmallScale)
                    DrawScale(e.Graphics, pen, centre, radius, smallChange, 0.92f);
                if (showLargeScale)
                    DrawScale(e.Graphics, pen, centre, radius, largeChange, 0.82f);
                float knob = radius * 0.75f;
                e.Graphics.FillEllipse(brush, centre.X - knob, centre.Y - knob, 2 * knob, 2 * knob);
                pen.Color = BackColor;
                pen.Width = 3;
                e.Graphics.DrawLine(pen, centre, PointAt(centre, knob * 0.9f, AngleOf(position)));
            }
        }

        void DrawScale(Graphics g, Pen pen, PointF centre, float radius, int step, float inner)
        {
            for (long v = minimum; step > 0 && v <= maximum; v += step)
                g.DrawLine(pen, PointAt(centre, radius * inner, AngleOf((int)v)), PointAt(centre, radius, AngleOf((int)v)));
        }

        static PointF PointAt(PointF centre, float radius, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            return new PointF(centre.X + radius * (float)Math.Cos(radians), centre.Y + radius * (float)Math.Sin(radians));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            TurnTo(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TurnTo(e);
        }

        // A left-button press or drag turns the pointer towards the mouse.
        void TurnTo(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            double degrees = Math.Atan2(e.Y - ClientSize.Height / 2.0, e.X - ClientSize.Width / 2.0) * 180 / Math.PI;
            double turned = (degrees - StartAngle + 720) % 360;
            if (turned > Sweep)
                turned = turned > (360 + Sweep) / 2 ? 0 : Sweep;
            Value = minimum + (int)Math.Round(turned / Sweep * ((long)maximum - minimum));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Keys key = e.KeyCode;
            int step = key == Keys.Up || key == Keys.Right ? smallChange : key == Keys.Down || key == Keys.Left ? -smallChange
                : key == Keys.PageUp ? largeChange : key == Keys.PageDown ? -largeChange : 0;
            Value = (int)Math.Max(minimum, Math.Min(maximum, (long)position + step));
        }
    }
}
