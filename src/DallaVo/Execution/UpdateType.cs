namespace DallaVo.Execution
{
    /// <summary>
    /// The loop a node is updated in.
    /// </summary>
    public enum UpdateType
    {
        Update
    }
}
