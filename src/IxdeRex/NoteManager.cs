/*
 * Keeps the notes as a list of NoteItem trees and moves them between that list, a WinForms
 * TreeView and an XML file that is gzip-compressed by default. RetrieveNotesFromTree fills the
 * list from the tree, and PopulateTreeView rebuilds the tree from the list. The static SaveXML
 * first renames the old file to a hidden backup, then writes the whole manager with XmlSerializer.
 * LoadXML reads the first line to choose plain or gzip reading, and returns null after any error
 * it handles. Those handled errors are logged through Logger.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

namespace IxdeRex
{
    public class NoteManager
    {
        /// <summary>
        /// Public field, so XmlSerializer writes and reads it as the manager's content; both
        /// RetrieveNotesFromTree overloads clear and refill it.
        /// </summary>
        public List<NoteItem> Notes = new List<NoteItem>();

        public NoteManager()
        {
        }
        /// <summary>
        /// Empties the list and then drops it, leaving Notes null.
        /// </summary>
        public void Dispose()
        {
            Notes.Clear();
            Notes = null;
        }
        public void PopulateTreeView(TreeView treeView)
        {
            this.PopulateTreeView(treeView, true);
        }
        /// <summary>
        /// With clearFirst false, the list's items are added after the nodes already in the view;
        /// each item gets a null first argument along with the view.
        /// </summary>
        public void PopulateTreeView(TreeView treeView, bool clearFirst)
        {
            if (clearFirst)
            {
                treeView.Nodes.Clear();
            }
            foreach (NoteItem item in this.Notes)
            {
                item.PopulateTreeView(null, treeView);
            }
        }
        /// <summary>
        /// Replaces the whole list with a single item built from the given node; a null node leaves
        /// Notes untouched.
        /// </summary>
        public void RetrieveNotesFromTree(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            this.Notes.Clear();
            NoteItem tempItem = new NoteItem();
            tempItem.GetDataFromTree(node);
            this.Notes.Add(tempItem);
        }
        /// <summary>
        /// Rebuilds the list with one item per top-level node, in the view's order; a null view
        /// leaves Notes untouched.
        /// </summary>
        public void RetrieveNotesFromTree(TreeView treeView)
        {
            if (treeView == null)
            {
                return;
            }
            this.Notes.Clear();
            NoteItem tempItem;
            foreach (TreeNode n in treeView.Nodes)
            {
                tempItem = new NoteItem();
                tempItem.GetDataFromTree(n);
                this.Notes.Add(tempItem);
            }
        }
        /// <summary>
        /// Keeps one backup generation. An earlier backup is deleted first because File.Move throws
        /// when the target exists. The current file is then renamed to its name plus the suffix
        /// from StringResources.DecodeString(-557460637) and marked hidden. If the file does not
        /// exist, nothing is backed up.
        /// </summary>
        private static void DoBackup(string filename)
        {
            if (File.Exists(filename))
            {
                if (File.Exists(filename + StringResources.DecodeString(-557460637)))
                {
                    File.Delete(filename + StringResources.DecodeString(-557460637));
                }
                File.Move(filename, filename + StringResources.DecodeString(-557460637));
                FileAttributes fa = File.GetAttributes(filename + StringResources.DecodeString(-557460637));
                fa |= FileAttributes.Hidden;
                File.SetAttributes(filename + StringResources.DecodeString(-557460637), fa);
            }
        }
        public static void SaveXML(String filename, NoteManager manager)
        {
            NoteManager.SaveXML(filename, manager, true);
        }
        public static void SaveXML(String filename, NoteManager manager, bool compress)
        {
            
                // Runs outside any try, so an IOException while backing up reaches the caller.
                // Once it succeeds the target name is free, and a failed write below leaves the
                // previous contents only in the backup.
                DoBackup(filename);
                
                XmlWriterSettings settings = new XmlWriterSettings();
                // Entitize writes line breaks inside note text as character references, so they
                // come back unchanged; these settings are used only by the uncompressed branch.
                settings.NewLineHandling = NewLineHandling.Entitize;
                XmlSerializer xSer = new XmlSerializer(typeof(NoteManager));

                if (!compress)
                {
                    try
                    {
                        using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(filename, settings))
                        {
                            xSer.Serialize(writer, manager);
                        }
                    }
                    catch (XmlException e)
                    {
                        Logger.LogException("Error writing to database file", e, true);
                    }
                    catch (IOException e)
                    {
                        Logger.LogException("Error accessing database file", e, true);
                    }
                }
                else
                {
                    // FileMode.Create creates or truncates the file. The GZipStream is nested
                    // inside the FileStream, so it is disposed first and writes its trailing data
                    // before the file closes. Only XmlException and IOException are caught here;
                    // any other exception reaches the caller.
                    using (FileStream fs = new FileStream(filename, FileMode.Create))
                    {
                        try
                        {
                            using (GZipStream writer = new GZipStream(fs, CompressionMode.Compress))
                            {
                                xSer.Serialize(writer, manager);
                            }
                        }
                        catch (XmlException e)
                        {

                            Logger.LogException("An Error occured writing the database", e, true);
                            return;
                        }
                        catch (IOException e)
                        {

                            Logger.LogException("Error writing database file", e, true);
                            return;
                        }
                    }
                }
        }
        public static NoteManager LoadXML(String filename)
        {

            NoteManager manager = null;

            // Gzip is the default guess. Only a first line starting with <?xml in any letter case,
            // such as <?XML version="1.0"?>, switches to plain reading. An empty file gives a null
            // line and goes to the gzip branch, as does a plain file without a declaration.
            bool isCompressed = true;

            try
            {
                using (StreamReader sR = new StreamReader(filename))
                {
                    string header = sR.ReadLine();
                    if (header != null && header.Length >= 5 && header.Substring(0, 5).ToLower() == "<?xml")
                    {
                        //if it has a proper xml header, it ISN't gzipped.
                        isCompressed = false;
                    }

                }
            }
            catch (IOException e)
            {
                Logger.LogException("Error accessing database file", e, true);
                return null;
            }




            XmlReaderSettings settings = new XmlReaderSettings();
            XmlSerializer xSer = new XmlSerializer(typeof(NoteManager));
            if (!isCompressed)
            {
                //do standard read.
                try
                {
                    using (XmlReader reader = System.Xml.XmlReader.Create(filename, settings))
                    {
                        manager = (NoteManager)xSer.Deserialize(reader);
                    }
                }
                catch (InvalidOperationException e)
                {
                    Logger.LogException("Error reading database contents", e, true);
                    return null;
                }
                catch (IOException e)
                {
                    Logger.LogException("Error reading database file", e, true);
                    return null;
                }
            }
            else
            {
                try
                {
                    // If the file has gone since the header check, opening it throws
                    // FileNotFoundException, an IOException, so it is logged and null is returned.
                    using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open))
                    {
                        using (GZipStream reader = new GZipStream(fs, CompressionMode.Decompress))
                        {
                            manager = (NoteManager)xSer.Deserialize(reader);
                        }
                    }
                }
                catch (InvalidOperationException e)
                {
                    Logger.LogException("An Error occured Extracting the contents of database", e, true);
                    return null;
                }
                catch (IOException e)
                {
                    Logger.LogException("Error reading compressed database file", e, true);
                    return null;
                }
            }

            // XmlSerializer reports a broken file as an InvalidOperationException around the
            // XmlException. Other exceptions are not caught here and reach the caller.
            return manager;
        }
    }
}
