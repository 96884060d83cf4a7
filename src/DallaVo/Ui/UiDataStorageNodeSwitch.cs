/*
 * Adds nothing to UiDataStorageNode, so it keeps the base lifecycle and display name.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeSwitch : UiDataStorageNode
    {
    }
}
