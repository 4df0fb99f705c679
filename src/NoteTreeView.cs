using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Threading;

public sealed class NoteTreeView : TreeView
{
	private EventHandler valueChanged; //So that the TreeView can pass the combobox change back to it's parent form
	private DropDownNode activeDropDownNode;  //For use in the ComboBox
	private FileTreeNode hoverLinkNode;  //For use with link labels - keeps track of which is the current label under the mouse
	public NoteTreeView()
	{
		//Essentially does nothing and doesn't really need to be here.
	}
	//Adds a handler that is called when the combobox value changes
	public void AddValueChanged(EventHandler handler)
	{
		EventHandler current = this.valueChanged;
		EventHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange<EventHandler>(ref valueChanged, (EventHandler)Delegate.Combine(previous, handler), previous);
		}
		while (current != previous);
	}
	//Removes a handler that is called when the combobox value changes
	public void RemoveValueChanged(EventHandler handler)
	{
		EventHandler current = this.valueChanged;
		EventHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange<EventHandler>(ref valueChanged, (EventHandler)Delegate.Remove(previous, handler), previous);
		}
		while (current != previous);
	}
	//If a node is clicked
	protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
	{
		if (e.Node is DropDownNode && e.Button == System.Windows.Forms.MouseButtons.Left) //Checks if it's a ComboBoxTreeNode
		{
			activeDropDownNode = (DropDownNode)e.Node;
			Controls.Add(activeDropDownNode.GetEditor()); //Add the combobox control to the TreeView
			activeDropDownNode.GetEditor().SetBounds(activeDropDownNode.Bounds.X - 1, activeDropDownNode.Bounds.Y - 2, activeDropDownNode.Bounds.Width + 25, activeDropDownNode.Bounds.Height); //set the sizes of the combobox according to the node
			activeDropDownNode.GetEditor().SelectedValueChanged += new EventHandler(OnEditorValueChanged); //Attatch the events
			activeDropDownNode.GetEditor().DropDownClosed += new EventHandler(OnEditorDropDownClosed);
			activeDropDownNode.GetEditor().Show();
			//ComboBox is silly. Dropping down is not part of the show() method?
			activeDropDownNode.GetEditor().DroppedDown = true;
		}
		//Checks if the node is the link label and whether SHIFT is down.
		else if (e.Node is FileTreeNode && e.Node == hoverLinkNode && Control.ModifierKeys == Keys.Shift)
		{
			try
			{
				//Attempts to start the process that is connected to the node
				Process.Start(hoverLinkNode.GetTarget());
			}
			catch (Exception ex)
			{
				Logger.LogException(StringResources.DecodeString(-557461783), ex, true);
			}
		}
		base.OnNodeMouseClick(e);
	}
	//if a node is double clicked
	protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
	{
		base.OnNodeMouseDoubleClick(e);
	}
	//If the mouse is moved
	protected override void OnMouseMove(MouseEventArgs e)
	{
		TreeNode nodeAt = GetNodeAt(PointToClient(Cursor.Position)); //Gets the node where the cursor is
		if (nodeAt is FileTreeNode) //Checks if it's a link label
		{
			if (nodeAt != this.hoverLinkNode) //Checks if the current node for use in over draws as stored in the treeview class.
			{
				this.hoverLinkNode?.SetColor(Color.Blue); //The link the mouse came from gets its normal colour back
				this.hoverLinkNode = (FileTreeNode)nodeAt;
				this.hoverLinkNode.SetColor(Color.DarkBlue);
			}
			Cursor.Current = Cursors.Hand;
		}
		else
		{
			if (this.hoverLinkNode != null)
			{
				this.hoverLinkNode.SetColor(Color.Blue);
				this.hoverLinkNode = null;
			}

			Cursor.Current = Cursors.Default;
		}
		base.OnMouseMove(e);
	}
	//If the mouse leaves the treeview
	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
	}
	//If the combobox value is changed
	private void OnEditorValueChanged(object sender, EventArgs e)
	{
		//Passes the event on to the parent in case it's important
		if (valueChanged != null)
		{
			valueChanged(activeDropDownNode, e);
		}
		//Closes the combobox.
		CloseEditor();
	}
	//If the combobox is closed
	private void OnEditorDropDownClosed(object sender, EventArgs e)
	{
		//Closes the combobox
		CloseEditor();
	}
	//If the mouse wheel is scrolled
	protected override void OnMouseWheel(MouseEventArgs e)
	{
		CloseEditor(); //Closes the combobox
		base.OnMouseWheel(e);
	}
	//Closes the combobox and stores its text in the node
	private void CloseEditor()
	{
		if (activeDropDownNode != null)
		{
			activeDropDownNode.GetEditor().SelectedValueChanged -= new EventHandler(OnEditorValueChanged);
			activeDropDownNode.GetEditor().DropDownClosed -= new EventHandler(OnEditorDropDownClosed);
			activeDropDownNode.Text = activeDropDownNode.GetEditor().Text;
			activeDropDownNode.GetEditor().Hide();
			activeDropDownNode.GetEditor().DroppedDown = false;
			Controls.Remove(activeDropDownNode.GetEditor());
			activeDropDownNode = null;
		}
	}
}
