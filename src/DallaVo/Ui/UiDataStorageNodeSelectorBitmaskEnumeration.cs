using System;

namespace DallaVo.Ui
{
    /// <summary>
    /// A selector over an enumeration used as a bitmask, so several values can be selected at once.
    /// </summary>
    public class UiDataStorageNodeSelectorBitmaskEnumeration<TEnum> : UiDataStorageNode where TEnum : Enum
    {
    }
}
