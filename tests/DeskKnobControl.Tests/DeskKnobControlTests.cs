/*
 * Checks the knob from the host's side: value changes scaled onto 0 to 1 and reported, parameters
 * written and read by name, the identity it reports, and placement, naming and visibility through
 * the form-control interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LiveForm;
using SoftDesk;
using Xunit;

namespace DeskKnobControl.Tests
{
    // Each test uses the control through the interfaces that the host calls.
    public class DeskKnobControlTests
    {
        /// <summary>
        /// xUnit builds the class anew for each test, so every test gets a fresh knob; tests that
        /// read defaults, such as Value 0 or Name RotaryFader, rely on this.
        /// </summary>
        readonly DeskKnobControl knob = new DeskKnobControl();

        ISoftpultControl Control
        {
            get { return knob; }
        }

        [Fact]
        public void EveryValueChangeIsReportedMappedOntoZeroToOne()
        {
            List<object> reported = new List<object>();
            Control.ControlValueChanged += delegate { reported.Add(Control.ControlValue); };
            Control.setParameter("Value", 51);
            Control.setParameter("Maximum", 40);
            Control.ControlValue = 0.5;
            // On the default 0 to 255 range, Value 51 maps to 51/255 = 0.2; lowering Maximum to 40
            // brings the value to the top of the range, 40/40 = 1.0; assigning ControlValue 0.5 is
            // expected to add no report and leave the value at 1.0.
            Assert.Equal(new object[] { 0.2, 1.0 }, reported);
            Assert.Equal(1.0, Control.ControlValue);
        }

        [Fact]
        public void RenamingRaisesPropertyChangedOnlyForARealChange()
        {
            List<string> changed = new List<string>();
            Control.PropertyChanged += delegate(object sender, string propertyName) { changed.Add(propertyName); };
            Assert.Equal("RotaryFader", Control.getParameter("Name"));
            Control.setParameter("Name", "Master");
            Control.VisibleName = "Master";
            Assert.Equal("Master", Control.VisibleName);
            // One entry only: the Name parameter and VisibleName hold the same value, so the
            // parameter write raised VisibleName and the equal assignment after it raised nothing.
            Assert.Equal(new[] { "VisibleName" }, changed);
        }

        [Fact]
        public void EveryListedParameterIsWrittenAndReadByNameIgnoringCase()
        {
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "Name", "Master" }, { "BackColor", Color.Black }, { "ForeColor", Color.Yellow },
                { "BorderStyle", BorderStyle.FixedSingle }, { "Location", new Point(3, 4) }, { "Size", new Size(60, 70) },
                { "LargeChange", 10 }, { "SmallChange", 2 }, { "Maximum", 100 }, { "Minimum", 5 },
                { "ShowLargeScale", true }, { "ShowSmallScale", true }, { "Value", 20 },
            };
            // Parameters must list exactly these names in this order, each declared with the
            // runtime type of its sample value, such as Color for BackColor.
            Assert.Equal(values.Keys, Control.Parameters.Select(p => p.Name));
            Assert.Equal(values.Values.Select(v => v.GetType()), Control.Parameters.Select(p => p.Type));
            // Written in upper case and read back in lower case to show that name lookup ignores
            // case; Value 20, written last, lies inside 5 to 100 and so reads back unchanged.
            foreach (KeyValuePair<string, object> pair in values)
                Control.setParameter(pair.Key.ToUpperInvariant(), pair.Value);
            foreach (KeyValuePair<string, object> pair in values)
                Assert.Equal(pair.Value, Control.getParameter(pair.Key.ToLowerInvariant()));
        }

        [Fact]
        public void UnknownNamesAreIgnoredAndValuesOfAnotherTypeThrow()
        {
            Control.setParameter("Colour", Color.Red);
            Assert.Null(Control.getParameter("Colour"));
            // A boxed long is refused for the int parameter Value rather than converted, and the
            // failed write leaves Value at its default 0.
            Assert.Throws<InvalidCastException>(() => Control.setParameter("Value", 51L));
            Assert.Equal(0, Control.getParameter("Value"));
        }

        [Fact]
        public void IntroducesItselfToTheHost()
        {
            Assert.Equal("{60399A93-2CD0-40f7-B8B3-4DC41B468109}", Control.GUID);
            Assert.Equal(GUIDType.Default, ((ILiveControl)knob).GUIDType);
            Assert.Equal(org.dmxc.lumos.Kernel.Input.EInputChannelType.EInputChannel_8bit, Control.ValueType);
            Assert.True(Control.KeepAspectRatio);
            Assert.False(Control.DesignControl);
            Assert.Equal(new Size(32, 32), Control.Icon.Size);
        }

        [Fact]
        public void HostPlacesNamesShowsAndHidesTheWindowsFormsControl()
        {
            ILiveFormControl formControl = knob;
            formControl.Bounds = new Rectangle(10, 20, 60, 70);
            formControl.Left = 5;
            formControl.Height = 50;
            // Left moves without resizing and Height resizes without moving: (10,20,60,70) becomes
            // (5,20,60,50), so Right is 5 + 60 = 65 and Bottom 20 + 50 = 70.
            Assert.Equal(new Rectangle(5, 20, 60, 50), knob.Bounds);
            Assert.Equal(new Point(5, 20), formControl.Location);
            Assert.Equal(new Size(60, 50), formControl.Size);
            Assert.Equal(65, formControl.Right);
            Assert.Equal(70, formControl.Bottom);

            ((IAttributes)knob).Name = "knob";
            Assert.Equal("knob", formControl.Name);
            Assert.Equal("knob", knob.Name);
            // The Windows Forms name set through IAttributes is separate from the visible name,
            // which keeps its default.
            Assert.Equal("RotaryFader", Control.VisibleName);

            formControl.Hide();
            Assert.False(knob.Visible);
            formControl.Show();
            Assert.True(knob.Visible);
        }
    }
}
