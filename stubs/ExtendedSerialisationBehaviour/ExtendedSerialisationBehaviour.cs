// Stand-in for the outside editor serialisation plug-in: the attribute and interface the project's classes
// declare for it. The plug-in runs only in the editor, so nothing here acts on them.
using System;

namespace ExtendedSerialisationBehaviour
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NullPrefabSerialisationAttribute : Attribute
    {
    }

    public interface ISerialisationControl
    {
        bool AllowPrefabReferences { get; }
        bool AllowNodeReferences { get; }
    }
}
