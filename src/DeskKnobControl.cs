/*
 * A rotary knob control for a soft desk or live form host. The constructor hooks the knob's own
 * ValueChanged event so that every movement raises ControlValueChanged. ControlValue reports the
 * position relative to Minimum and Maximum. Hosts read and write a fixed set of settings by string
 * name through Parameters, getParameter and setParameter, and they move or resize the control
 * through explicit interface members that forward to the base control. VisibleName is a display
 * label kept apart from the control's Name, and it raises PropertyChanged when it changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SoftDesk;
using LiveForm;
using HelperLib;

namespace DeskKnobControl
{
    public class DeskKnobControl : KnobControl.KnobControl, ISoftpultControl, ILiveFormControl, IAttributes
    {

        /// <summary>
        /// Backing delegates for the custom event accessors below. Both are null until the first
        /// subscriber is added.
        /// </summary>
        EventHandler controlValueChanged;
        PropertyChanged propertyChanged;

        /// <summary>
        /// Default label returned by VisibleName and by getParameter("name") until a caller assigns
        /// another one.
        /// </summary>
        string myName = "RotaryFader";

        public DeskKnobControl()
        {
            this.ValueChanged += new KnobControl.ValueChangedEventHandler(DeskKnobControl_ValueChanged);
        }

        /// <summary>
        /// Ignores the argument from the knob and re-raises the change with this control as sender
        /// and EventArgs.Empty.
        /// </summary>
        void DeskKnobControl_ValueChanged(object obj)
        {
            OnControlValueChanged();
        }


        #region ISoftpultControl Members

        public object ControlValue
        {
            get
            {
                // Passes the current Value, the Minimum to Maximum range and the target range 0 to
                // 1 to HelperFunctions.MapValue, and asks for a double result.
                return HelperFunctions.MapValue(this.Value, this.Minimum, this.Maximum, 0, 1, typeof(double));
            }
            set
            {
            }
        }

        public event EventHandler ControlValueChanged
        {
            add
            {
                // Adding and removing handlers both lock this control instance, so they never run
                // at the same time.
                lock (this)
                {
                    controlValueChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    controlValueChanged -= value;
                }
            }
        }
        void OnControlValueChanged()
        {
            // With no subscribers the delegate is null, and raising the event does nothing.
            if (controlValueChanged != null)
                controlValueChanged(this, EventArgs.Empty);
        }

        public event PropertyChanged PropertyChanged
        {
            add
            {
                lock (this)
                {
                    propertyChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    propertyChanged -= value;
                }
            }
        }
        void OnPropertyChanged(string propertyName)
        {
            // Handlers receive the changed property's name as a string, for example "VisibleName".
            if (propertyChanged != null)
                propertyChanged(this, propertyName);
        }


        public org.dmxc.lumos.Kernel.Input.EInputChannelType ValueType
        {
            // Reports the 8-bit channel type no matter what Minimum and Maximum are set to.
            get { return org.dmxc.lumos.Kernel.Input.EInputChannelType.EInputChannel_8bit; }
        }


        public string VisibleName
        {
            get
            {
                return myName;
            }
            set
            {
                // Assigning the same label again raises no PropertyChanged, so listeners only hear
                // about real changes.
                if (myName != value)
                {
                    myName = value;
                    OnPropertyChanged("VisibleName");
                }
            }
        }

        #endregion

        #region IControl Members

        public string GUID
        {
            // A fixed string that is the same for every instance of this control type.
            get { return "{60399A93-2CD0-40f7-B8B3-4DC41B468109}"; }
        }


        public bool KeepAspectRatio
        {
            get { return true; }
        }

        public bool DesignControl
        {
            get { return false; }
        }

        public List<ControlParameter> Parameters
        {
            get 
            {
                // Builds a new list on each call, so a caller that changes the returned list does
                // not affect the control. There are thirteen entries, and each name, lowercased,
                // matches a case in getParameter and setParameter.
                List<ControlParameter> ctrlParams = new List<ControlParameter>();
                // "Name" here means VisibleName, not the control's Name property, which the
                // explicit interface members below expose.
                ctrlParams.Add(new ControlParameter("Name", typeof(string)));
                ctrlParams.Add(new ControlParameter("BackColor", typeof(Color)));
                ctrlParams.Add(new ControlParameter("ForeColor", typeof(Color)));
                ctrlParams.Add(new ControlParameter("BorderStyle", typeof(BorderStyle)));
                ctrlParams.Add(new ControlParameter("Location", typeof(Point)));
                ctrlParams.Add(new ControlParameter("Size", typeof(Size)));
                ctrlParams.Add(new ControlParameter("LargeChange", typeof(int)));
                ctrlParams.Add(new ControlParameter("SmallChange", typeof(int)));
                ctrlParams.Add(new ControlParameter("Maximum", typeof(int)));
                ctrlParams.Add(new ControlParameter("Minimum", typeof(int)));
                ctrlParams.Add(new ControlParameter("ShowLargeScale", typeof(bool)));
                ctrlParams.Add(new ControlParameter("ShowSmallScale", typeof(bool)));
                ctrlParams.Add(new ControlParameter("Value", typeof(int)));

                return ctrlParams;
            }
        }

        public object getParameter(string name)
        { 
            // Matching ignores case: "BackColor" and "backcolor" pick the same branch. A null name
            // throws when ToLower is called on it.
            switch(name.ToLower())
            {
                case "name":
                    return this.VisibleName;
                case "backcolor":
                    return this.BackColor;
                case "forecolor":
                    return this.ForeColor;
                case "borderstyle":
                    return this.BorderStyle;
                case "location":
                    return this.Location;
                case "size":
                    return this.Size;
                case "largechange":
                    return this.LargeChange;
                case "smallchange":
                    return this.SmallChange;
                case "maximum":
                    return this.Maximum;
                case "minimum":
                    return this.Minimum;
                case "showlargescale":
                    return this.ShowLargeScale;
                case "showsmallscale":
                    return this.ShowSmallScale;
                case "value":
                    return this.Value;
                // Names that are not in Parameters give null, and nothing fails.
                default:
                    return null;
            }
        }
        public void setParameter(string name, object value)
        {
            // Each case casts value straight to the target type. A value of the wrong type throws
            // InvalidCastException, and null for a value-type setting throws as well. Unknown
            // names match no case and are ignored.
            switch(name.ToLower())
            {
                case "name":
                    // Assigns through VisibleName rather than the field, so PropertyChanged fires
                    // when the label changes.
                    this.VisibleName = (string)value;
                    break;
                case "backcolor":
                    this.BackColor = (Color)value;
                    break;
                case "forecolor":
                    this.ForeColor = (Color)value;
                    break;
                case "borderstyle":
                    this.BorderStyle = (BorderStyle)value;
                    break;
                case "location":
                    this.Location = (Point)value;
                    break;
                case "size":
                    this.Size = (Size)value;
                    break;
                case "largechange":
                    this.LargeChange = (int)value;
                    break;
                case "smallchange":
                    this.SmallChange = (int)value;
                    break;
                case "maximum":
                    this.Maximum = (int)value;
                    break;
                case "minimum":
                    this.Minimum = (int)value;
                    break;
                case "showlargescale":
                    this.ShowLargeScale = (bool)value;
                    break;
                case "showsmallscale":
                    this.ShowSmallScale = (bool)value;
                    break;
                case "value":
                    // Assigning Value goes through the base knob, which raises ValueChanged and,
                    // through the constructor's hook, ControlValueChanged.
                    this.Value = (int)value;
                    break;
            };
        }

        #endregion

        #region IGuiControl Members


        public Image Icon
        {
            // The image comes from the project's resources under the name RotaryFader.
            get { return Resources.RotaryFader; }
        }

        #endregion

        #region ILiveControl Members

        public GUIDType GUIDType
        {
            get { return GUIDType.Default; }
        }

        #endregion

        #region ILiveFormControl Members

        /// <summary>
        /// The explicit interface members call the base control, so a host working through
        /// ILiveFormControl shows, hides, moves and resizes the actual WinForms control.
        /// </summary>
        void ILiveFormControl.Hide()
        {
            base.Hide();
        }

        void ILiveFormControl.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Reads and writes base.Name, which is separate from VisibleName. Renaming through the
        /// "name" parameter does not change this value.
        /// </summary>
        string ILiveFormControl.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        int ILiveFormControl.Top
        {
            get
            {
                return base.Top;
            }
            set
            {
                base.Top = value;
            }
        }

        /// <summary>
        /// Bottom and Right are read-only here. They are set by changing Top, Left, Height or
        /// Width.
        /// </summary>
        int ILiveFormControl.Bottom
        {
            get { return base.Bottom; }
        }

        int ILiveFormControl.Left
        {
            get
            {
                return base.Left;
            }
            set
            {
                base.Left = value;
            }
        }

        int ILiveFormControl.Right
        {
            get { return base.Right; }
        }

        Point ILiveFormControl.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        int ILiveFormControl.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        int ILiveFormControl.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        /// <summary>
        /// Bounds can only be set through the interface. Reading the position goes through Location
        /// and Size.
        /// </summary>
        Rectangle ILiveFormControl.Bounds
        {
            set { base.Bounds = value; }
        }

        Size ILiveFormControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        #endregion

        #region IAttributes Members

        /// <summary>
        /// Reads and writes the same base.Name as ILiveFormControl.Name, so a change through one
        /// interface shows up in the other.
        /// </summary>
        string IAttributes.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        #endregion
    }
}
