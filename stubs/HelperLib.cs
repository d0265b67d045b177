// Stand-in for the host program's helper library: the one function that DeskKnobControl calls.
using System;

namespace HelperLib
{
    public static class HelperFunctions
    {
        /// <summary>Maps value linearly from fromMin..fromMax onto toMin..toMax, returned as the given type.</summary>
        public static object MapValue(double value, double fromMin, double fromMax, double toMin, double toMax, Type type)
        {
            return Convert.ChangeType(toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin), type);
        }
    }
}
