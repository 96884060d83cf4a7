/*
 * Adds nothing to UiDataStorageNodeButton and keeps its interactable values.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeUrlButton : UiDataStorageNodeButton
    {
    }
}
