/*
 * Carries a single boolean value named active, and nothing else.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeParticlePrefab : UiDataStorageNode
    {
        public BooleanValue active;
    }
}
