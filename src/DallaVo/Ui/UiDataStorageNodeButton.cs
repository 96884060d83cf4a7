/*
 * Adds nothing to UiDataStorageNodeInteractable; the text-entry and URL buttons derive from it.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeButton : UiDataStorageNodeInteractable
    {
    }
}
