/*
 * Carries the toggle node that raised it and the boolean it reported, which is read back as Value.
 */
namespace DallaVo.Ui
{
    public class UiToggleNotification : UiNotification
    {
        public UiToggleNotification(UiDataStorageNodeToggle node, bool value) : base(node)
        {
            Value = value;
        }

        public bool Value { get; }
    }
}
