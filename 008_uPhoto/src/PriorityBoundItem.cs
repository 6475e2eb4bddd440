internal sealed partial class PriorityBoundItem : ItemBase
{
    #region Private Fields

    private int priority;
    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// Runs the parameterless constructor first, then stores the given priority.
    /// </summary>
    public PriorityBoundItem(int priority) : this()
    {
        this.priority = priority;
    }
    #endregion Public Constructors
}
