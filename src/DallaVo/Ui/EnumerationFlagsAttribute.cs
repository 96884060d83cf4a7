using System;

namespace DallaVo.Ui
{
    /// <summary>
    /// Shows an enumeration field in the inspector as a set of flags.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumerationFlagsAttribute : Attribute
    {
    }
}
