namespace DallaVo.Ui
{
    public class UiDataStorageNodeTextEntryButton : UiDataStorageNodeButton
    {
        /// <summary>
        /// The text entered last.
        /// </summary>
        public StringValue text;
    }
}
