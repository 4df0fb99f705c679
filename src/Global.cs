using System;
using System.Windows.Forms;

/// <summary>
/// Receives the chosen date field and the start and end of the range.
/// </summary>
public delegate void DateRangeHandler(DateFilterField field, DateTime start, DateTime end);

/// <summary>
/// The date a date search compares.
/// </summary>
public enum DateFilterField
{
    CreatedDate,
    EditedDate
}

/// <summary>
/// How a text search compares: the whole text contained, the exact text, every word, any word.
/// </summary>
public enum MatchMode
{
    Contains,
    Exact,
    AndTokens,
    OrTokens
}

public delegate void NoteChangeHandler(string text, MatchMode mode, bool matchCase, bool inTitles, bool inNotes);

/// <summary>
/// Receives the selected tree node.
/// </summary>
public delegate void NodeSelectedHandler(TreeNode node);
