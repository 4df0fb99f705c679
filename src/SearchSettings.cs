/*
 * A serializable set of search options that a TreeNode can carry in its Tag. GetObjectData writes
 * five fields under keys from StringResources, and the deserialization constructor reads the same
 * five keys back, so the two lists must stay in step. WholeWord, UseRegex, CreatedOn and
 * ModifiedOn are not stored. After deserialization they come back as false or as the time the
 * object was rebuilt.
 */
using System.Runtime.Serialization;

[System.Serializable()]
public sealed class SearchSettings: ISerializable
{
    #region Variables

    public bool IncludeSubfolders;
    public bool MatchCase;
    public bool UseRegex;
    public string SearchText = string.Empty;
    public string FolderPath = string.Empty;
    public bool WholeWord;
    public string FileFilter = string.Empty;
    /// <summary>
    /// Both dates take the current time whenever an instance is created, including on
    /// deserialization, because they are not serialized.
    /// </summary>
    public System.DateTime CreatedOn = System.DateTime.Now;
    public System.DateTime ModifiedOn = System.DateTime.Now;

    #endregion

    #region Constructor

    public SearchSettings()
    {
    }

    /// <summary>
    /// Viene chiamato quando l'oggetto viene ricreato durante la deserializzazione. 
    /// </summary>
    public SearchSettings(System.Runtime.Serialization.SerializationInfo info, 
        System.Runtime.Serialization.StreamingContext context)
    {
        // Each key must match its counterpart in GetObjectData; a missing key makes the
        // SerializationInfo getter throw.
        IncludeSubfolders = info.GetBoolean(StringResources.DecodeString(-557460723));
        MatchCase = info.GetBoolean(StringResources.DecodeString(-557460719));
        SearchText = info.GetString(StringResources.DecodeString(-557460703));
        FolderPath = info.GetString(StringResources.DecodeString(-557460684));
        FileFilter = info.GetString(StringResources.DecodeString(-557460643));
    }

    #endregion

    /// <summary>
    /// Whether the node carries note data, and that data.
    /// </summary>
    public static bool GetNote(System.Windows.Forms.TreeNode node, out SearchSettings info)
    {
        // as yields null for a Tag of any other type, giving false with info null; a null node
        // throws.
        info = node.Tag as SearchSettings;
        return info != null;
    }

    #region ISerializable

    /// <summary>
    /// Trasforma un oggetto in una serie di coppie chiave-valore. 
    /// Usato durante la serializzazione (salvataggio) dell'oggetto.
    /// </summary>
    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
        System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(StringResources.DecodeString(-557460723), this.IncludeSubfolders);
        info.AddValue(StringResources.DecodeString(-557460719), this.MatchCase);
        info.AddValue(StringResources.DecodeString(-557460703), this.SearchText);
        info.AddValue(StringResources.DecodeString(-557460684), this.FolderPath);
        info.AddValue(StringResources.DecodeString(-557460643), this.FileFilter);
    }

    #endregion
}
