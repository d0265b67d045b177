// Stand-in for the host program's control API: only the types and members that DeskKnobControl uses.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SoftDesk
{
    public delegate void PropertyChanged(object sender, string propertyName);

    public class ControlParameter
    {
        public ControlParameter(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public Type Type { get; private set; }
    }

    public interface IControl
    {
        string GUID { get; }
        bool KeepAspectRatio { get; }
        bool DesignControl { get; }
        List<ControlParameter> Parameters { get; }
        object getParameter(string name);
        void setParameter(string name, object value);
    }

    public interface IGuiControl : IControl
    {
        Image Icon { get; }
    }

    public interface ISoftpultControl : IGuiControl
    {
        object ControlValue { get; set; }
        event EventHandler ControlValueChanged;
        event PropertyChanged PropertyChanged;
        org.dmxc.lumos.Kernel.Input.EInputChannelType ValueType { get; }
        string VisibleName { get; set; }
    }
}

namespace org.dmxc.lumos.Kernel.Input
{
    public enum EInputChannelType
    {
        EInputChannel_8bit
    }
}
