// Stand-in for the outside utility library: the inspector attribute and the debug string extension that the
// project calls.
using System;
using System.Linq;
using System.Reflection;

namespace Jimmy
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ReadOnlyInInspectorAttribute : Attribute
    {
    }

    public static class DebugStringExtensions
    {
        /// <summary>
        /// The object's type name, then each public field with its value.
        /// </summary>
        public static string GetDebugString(this object target)
        {
            var fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            return target.GetType().Name + " { " + string.Join(", ", fields.Select(field => field.Name + " = " + field.GetValue(target))) + " }";
        }
    }
}
