/*
 * Runs the knob outside a host program, taking the host's place from the command line. Main prints
 * the knob's identity first, then attaches console handlers, and only then applies the arguments,
 * so each value or name change an argument causes is echoed as it happens. After the arguments it
 * prints every listed parameter in the same invariant text form the arguments use, and finally
 * shows the knob in a window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LiveForm;
using SoftDesk;

namespace SoftpultHost
{
    /// <summary>
    /// Plays the host's part: creates the knob, applies Name=Value arguments as parameters,
    /// reports its events and parameters, and shows it in a window until that is closed.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread; arguments look like
        /// Maximum=100 ShowLargeScale=true.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DeskKnobControl.DeskKnobControl knob = new DeskKnobControl.DeskKnobControl();
            ISoftpultControl control = knob;
            ILiveFormControl formControl = knob;
            Console.WriteLine("VisibleName={0} GUID={1} GUIDType={2} ValueType={3} KeepAspectRatio={4} DesignControl={5}",
                control.VisibleName, control.GUID, formControl.GUIDType, control.ValueType, control.KeepAspectRatio, control.DesignControl);

            control.ControlValueChanged += delegate
            {
                Console.WriteLine("ControlValue=" + Convert.ToString(control.ControlValue, CultureInfo.InvariantCulture));
            };
            control.PropertyChanged += delegate(object sender, string propertyName)
            {
                // The property is looked up on ISoftpultControl by reflection and read from the
                // sender when the event fires.
                Console.WriteLine(propertyName + "=" + typeof(ISoftpultControl).GetProperty(propertyName).GetValue(sender));
            };

            foreach (string arg in args)
            {
                // Splits at the first '=': Size=60,70 gives name Size and text 60,70; an argument
                // with no '=' gives the whole argument as both name and text, because IndexOf
                // returns -1.
                string name = arg.Split('=')[0], text = arg.Substring(arg.IndexOf('=') + 1);
                ControlParameter parameter = control.Parameters.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                // A listed parameter gets the text converted to its declared type with invariant
                // culture, so Value=51 arrives as an int and ShowLargeScale=true as a bool; an
                // unlisted name is passed on with the raw string.
                control.setParameter(name, parameter == null ? text : TypeDescriptor.GetConverter(parameter.Type).ConvertFromInvariantString(text));
            }
            foreach (ControlParameter parameter in control.Parameters)
                Console.WriteLine(parameter.Name + "=" + TypeDescriptor.GetConverter(parameter.Type).ConvertToInvariantString(control.getParameter(parameter.Name)));

            Form form = new Form { Text = "SoftpultHost", ClientSize = new Size(420, 300) };
            Panel surface = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            Label label = new Label { Dock = DockStyle.Left, Width = 120, Image = control.Icon, ImageAlign = ContentAlignment.TopCenter,
                TextAlign = ContentAlignment.MiddleCenter, Text = control.VisibleName };
            // The Fill panel is added before the Left label because docking is laid out from the
            // last-added control backwards: the label takes the left edge first and the panel
            // fills what remains.
            form.Controls.Add(surface);
            form.Controls.Add(label);
            surface.Controls.Add(knob);
            ((IAttributes)knob).Name = "knob";
            // Places the knob through the host interface at its current location and size.
            formControl.Bounds = new Rectangle(formControl.Location, formControl.Size);
            formControl.Show();
            // Blocks until the window is closed.
            Application.Run(form);
        }
    }
}
