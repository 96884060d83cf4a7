/*
 * Node whose only data is the allowSwitchOff BooleanValue.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeToggleGroup : UiDataStorageNode
    {
        public BooleanValue allowSwitchOff;
    }
}
