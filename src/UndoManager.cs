using System;

public sealed class UndoManager
{
	private UndoCommand pendingCommand;
	private int defaultCapacity;
	private BoundedList<UndoCommand> history = new BoundedList<UndoCommand>();
	public bool AutoClear = true;
	internal UndoManager() //Initialise the class with a default max hx number
	{
		this.history = new BoundedList<UndoCommand>();
		this.defaultCapacity = this.history.GetCapacity();
	}
	internal UndoManager(int capacity) //Initialise the class with a supplied max hx
	{
		this.history = new BoundedList<UndoCommand>(capacity);
		this.defaultCapacity = capacity;
	}
	public bool CanUndo() //If it can go backwards - no hx left is false
	{
		return this.history.HasPrevious();
	}
	public bool CanRedo() //If it can go forwards - nowhere to redo is false
	{
		return this.history.HasNext();
	}
	public void ClearManager() //Wipe the whole history and set the hx size to the default
	{
		this.history.Reset();
		this.history.SetCapacity(this.defaultCapacity);
	}
	//Used when removing an item. Each time something is undone, the maxhx needs to increase
	//otherwise the amount of hx can only decrease.
	private void ExpandCapacity()
	{
		int count = 0;
		foreach (UndoCommand command in this.history)
		{
			if (command.ActionSequenceID != -1)
			{
				count++;
			}
		}
		this.history.SetCapacity(this.defaultCapacity + count);
	}
	//Sets a command up to be ran.
	public void SetPendingCommand(UndoCommand command)
	{
		this.pendingCommand = command;
	}
	//Does the command that is setup
	public void CommitPending()
	{
		if (this.pendingCommand == null) //If no command to execute, then something is wrong.
		{
			throw new ArgumentNullException(StringResources.DecodeString(-557461774));
		}
		this.pendingCommand.Execute(); //Do it!
		this.history.AddBounded(this.pendingCommand); //Put it into the history
		if (this.AutoClear) //If allowed to, wipe the hx that was setup
		{
			this.pendingCommand = null;
		}
		this.ExpandCapacity(); //Incriment the max hx allowed if needs be
	}
	//Wrapper for above
	public void RecordUndoAction(UndoCommand command)
	{
		this.SetPendingCommand(command);
		this.CommitPending();
	}
	//Wrapper for above
	public void RecordUndoAction(UndoCommand command, bool commit)
	{
		this.SetPendingCommand(command);
		if (commit)
		{
			this.CommitPending();
			return;
		}
		this.pendingCommand.Execute();
	}
	//Undo the previous command
	public void Undo()
	{
		if (this.history.HasPrevious())
		{
			UndoCommand command = this.history.Previous();
			command.Undo();
			if (command.ActionSequenceID != -1) //If part of a group, check the rest out too.
			{
				while (this.history.HasPrevious() && this.history.PeekPrevious().ActionSequenceID == command.ActionSequenceID)
				{
					UndoCommand groupCommand = this.history.Previous();
					groupCommand.Undo();
				}
			}
		}
	}
	//Redo the next command in the list
	public void Redo()
	{
		if (this.history.HasNext())
		{
			UndoCommand command = this.history.Next();
			command.Execute();
			if (command.ActionSequenceID != -1) //If part of a group, check the rest out too.
			{
				while (this.history.HasNext() && this.history.PeekNext().ActionSequenceID == command.ActionSequenceID)
				{
					UndoCommand groupCommand = this.history.Next();
					groupCommand.Execute();
				}
			}
		}
	}
	//Work out the next available group ID number
	public int GetNewActionSequenceID()
	{
		int id = 0;
		bool changed = true;
		while (changed) //Rather than being overly fancy, I worked the easiest way.
		{
			changed = false;
			foreach (UndoCommand command in history)
			{
				if (command.ActionSequenceID == id)
				{
					id++;
					changed = true;
				}
			}
		}
		return id;
	}
}
