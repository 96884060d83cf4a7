namespace DallaVo.Ui
{
    /// <summary>
    /// Something a node tells the game through UiManager.Trigger.
    /// </summary>
    public class UiNotification
    {
        public UiNotification(UiDataStorageNode node)
        {
            Node = node;
        }

        public UiDataStorageNode Node { get; }
    }
}
