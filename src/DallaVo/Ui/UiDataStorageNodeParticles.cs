/*
 * Carries a single colour value, which is unassigned until it is first set.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeParticles : UiDataStorageNode
    {
        public ColourValue colour;
    }
}
