using System;
using System.Collections.Generic;

public sealed class BoundedList<T> : List<T>
{
	protected int position;
	protected int capacity = 5;
	public BoundedList()
	{
	}
	public BoundedList(int capacity)
		: base(capacity)
	{
		this.capacity = capacity;
	}
	public BoundedList(IEnumerable<T> items)
		: base(items)
	{
	}
	public BoundedList(int initialSize, int capacity)
		: base(initialSize)
	{
		this.capacity = capacity;
	}
	//Gets the maximum number of items kept
	public int GetCapacity()
	{
		return capacity;
	}
	//Sets the maximum number of items kept
	public void SetCapacity(int value)
	{
		capacity = value;
	}
	//Gets the current position in the list
	public int GetPosition()
	{
		return position;
	}
	public bool HasPrevious()
	{
		return CanStepBack();
	}
	public bool HasNext()
	{
		return CanStepForward();
	}
	//Adds an item, dropping the items after the current position and the oldest items beyond the capacity
	public void AddBounded(T item)
	{
		if (item == null)
		{
			return;
		}
		for (int i = Count - 1; i >= position; i--)
		{
			RemoveAt(i);
		}
		while (Count >= GetCapacity())
		{
			RemoveAt(0);
		}
		base.Add(item);
		position = Count;
	}
	//Empties the list and goes back to the start
	public void Reset()
	{
		position = 0;
		Clear();
	}
	//Steps back and returns the item there
	public T Previous()
	{
		if (HasPrevious())
		{
			position--;
			return base[GetPosition()];
		}
		throw new IndexOutOfRangeException(StringResources.DecodeString(-557462159));
	}
	//Returns the item before the current position without moving
	public T PeekPrevious()
	{
		if (HasPrevious())
		{
			return base[GetPosition() - 1];
		}
		throw new IndexOutOfRangeException(StringResources.DecodeString(-557462159));
	}
	//Returns the item at the current position and steps forward
	public T Next()
	{
		if (HasNext())
		{
			T item = base[GetPosition()];
			position++;
			return item;
		}
		throw new IndexOutOfRangeException(StringResources.DecodeString(-557462030));
	}
	//Returns the item at the current position without moving
	public T PeekNext()
	{
		if (HasNext())
		{
			return base[GetPosition()];
		}
		throw new IndexOutOfRangeException(StringResources.DecodeString(-557462159));
	}
	protected bool CanStepBack()
	{
		return GetPosition() > 0;
	}
	protected bool CanStepForward()
	{
		return GetPosition() < Count;
	}
}
