namespace DallaVo.Ui
{
    /// <summary>
    /// A text shown as it is; subclasses format it.
    /// </summary>
    public class UiDataStorageNodeRawText : UiDataStorageNode
    {
        public StringValue text;

        /// <summary>
        /// The text as it is shown.
        /// </summary>
        public string FormattedText => FormatText(text.Value);

        protected virtual string FormatText(string originalText)
        {
            return originalText;
        }
    }
}
