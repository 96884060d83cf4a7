using System;

namespace DallaVo.Ui
{
    /// <summary>
    /// Shows a class of one field in the inspector as that field alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SingleFieldClassAttribute : Attribute
    {
        public SingleFieldClassAttribute(string fieldName)
        {
        }
    }
}
