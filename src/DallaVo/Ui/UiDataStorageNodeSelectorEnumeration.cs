using System;

namespace DallaVo.Ui
{
    /// <summary>
    /// A selector over the values of an enumeration.
    /// </summary>
    public class UiDataStorageNodeSelectorEnumeration<TEnum> : UiDataStorageNode where TEnum : Enum
    {
    }
}
