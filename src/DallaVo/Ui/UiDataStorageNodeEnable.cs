/*
 * Carries one boolean, enabledSelf, which reads as unassigned until it is first set.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeEnable : UiDataStorageNode
    {
        public BooleanValue enabledSelf;
    }
}
