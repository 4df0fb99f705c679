using System.Windows.Forms;

/// <summary>
/// 노드 이동 명령 클래스
/// </summary>
public sealed class MoveNodeCommand : UndoCommand {

    /// <summary>
    /// 이동할 노드
    /// </summary>
	TreeNode node;

    /// <summary>
    /// 위로 이동인지 여부
    /// </summary>
    bool isUpper;

    /// <summary>
    /// Whether Execute moved the node; a move at an edge moves nothing.
    /// </summary>
    bool moved;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="tv"></param>
    /// <param name="node"></param>
    /// <param name="isUpper"></param>
	public MoveNodeCommand(TreeView tv, TreeNode node, bool isUpper)
		: base(tv) {
		// Execute and Undo both move this node, so the node must stay under the same parent
		// between them for Undo to restore its place.
		this.node = node;
		this.isUpper = isUpper;
	}

    /// <summary>
    /// The move happens before base.Execute(), so Applied is set only after the node has been
    /// moved.
    /// </summary>
    public override void Execute() {
        int index = this.node.Index;
        this.Move(this.isUpper);
        this.moved = this.node.Index != index;
        base.Execute();
    }

    void Move(bool isUpper) {
		if (!(this.Target is TreeView)) {
			return;
		}

		// A root node has no Parent, so its index is looked up in the TreeView's own Nodes
		// collection.
		if (this.node.Parent == null) {
			int index = (this.Target as TreeView).Nodes.IndexOf(this.node);

			// At the first or last position nothing moves, but the node is still selected and
			// redrawn.
			if (isUpper && index > 0) {
				(this.Target as TreeView).Nodes.RemoveAt(index);
                (this.Target as TreeView).Nodes.Insert(index - 1, this.node);
			}
			else if (!isUpper && index < (this.Target as TreeView).Nodes.Count - 1) {
				(this.Target as TreeView).Nodes.RemoveAt(index);
				(this.Target as TreeView).Nodes.Insert(index + 1, this.node);
			}

			(this.Target as TreeView).SelectedNode = this.node;
        }
		else {
			int index = this.node.Parent.Nodes.IndexOf(this.node);
			TreeNode parent = this.node.Parent;

			if (isUpper && index > 0) {
                // RemoveAt comes before Insert because a TreeNode can't sit in two collections at
                // once; after removal, index - 1 is still the slot just above.
                parent.Nodes.RemoveAt(index);
                parent.Nodes.Insert(index - 1, this.node);
            }
            else if (!isUpper && index < parent.Nodes.Count - 1) {
                // After RemoveAt the list is one shorter, so index + 1 lands one past the old
                // position. For example, index 2 of 5 ends at 3.
                parent.Nodes.RemoveAt(index);
                parent.Nodes.Insert(index + 1, this.node);
            }

            (this.Target as TreeView).SelectedNode = this.node;
		}

		this.MarkModified(this.node);
	}

    public override void Undo() {
        if (!this.Applied || !this.moved) {
            return;
        }

        // Undo runs the opposite move and doesn't call base.Execute(). A move that hit an edge and
        // did nothing is not reversed.
        this.Move(!this.isUpper);
    }
}
