/*
 * OnUpdate's result; UiDataStorageNode's default returns Updating, the only member.
 */
namespace DallaVo.Execution
{
    public enum UpdateState
    {
        Updating
    }
}
