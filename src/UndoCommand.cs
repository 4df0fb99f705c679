/// <summary>
/// Modifica classe per versioning e Undo/Redo
/// </summary>
public abstract partial class UndoCommand
{
    #region Variables

    /// <summary>
    /// Set once in the constructor; subclasses test its runtime type, because it can be a TreeNode
    /// or a TreeView.
    /// </summary>
    protected object Target;
    /// <summary>
    /// Undo in the subclasses returns without doing anything while this is false.
    /// </summary>
    protected bool Applied;
    /// <summary>
    /// The commands with one ID are undone and redone together; -1, the start, is none.
    /// </summary>
    public int ActionSequenceID = -1;

    #endregion

    #region Constructors

    public UndoCommand(object target)
    {
        Target = target;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Restore previous status to undo changes
    /// </summary>
    public abstract void Undo();

    #endregion
}
