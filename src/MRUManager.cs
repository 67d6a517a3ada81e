/*
 * Keeps a most-recently-used file list whose only storage is the registry values "0" to "9" under
 * one HKCU key. No list is cached in memory. Every change loads the list, edits it, rewrites all
 * ten slots and then rebuilds the drop-down menu from the saved list. The constructor builds the
 * menu at once, so the parent item is enabled or disabled from the start.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SX
{
    /// <summary>
    /// Keeps the list of recently opened files under a menu item. The list is stored in the
    /// registry under HKCU\Software\{program name}\MRU, newest first.
    /// </summary>
    public class MRUManager
    {
        /// <summary>
        /// Caps the list length and also sets which value names are read and written. Values with a
        /// higher index are ignored.
        /// </summary>
        private const int maxNumberOfFiles = 10;

        private readonly ToolStripMenuItem parentMenuItem;

        private readonly EventHandler onRecentFileClick;

        private readonly EventHandler onClearRecentFilesClick;

        private readonly string registryPath;

        public MRUManager(ToolStripMenuItem parentMenuItem, string nameOfProgram,
            EventHandler onRecentFileClick, EventHandler onClearRecentFilesClick)
        {
            this.parentMenuItem = parentMenuItem;
            this.onRecentFileClick = onRecentFileClick;
            this.onClearRecentFilesClick = onClearRecentFilesClick;
            // The path is relative to HKCU. Load and save both use CreateSubKey, which creates the
            // key if it is missing.
            registryPath = @"Software\" + nameOfProgram + @"\MRU";
            RefreshRecentFilesMenu(LoadRecentFiles());
        }

        public void AddRecentFile(string fileName)
        {
            List<string> files = LoadRecentFiles();
            // Removing before inserting moves an existing name to the front instead of repeating
            // it. For example, [a,b,c] plus b gives [b,a,c]. Remove uses exact string equality, so
            // names that differ only in case stay separate entries.
            files.Remove(fileName);
            files.Insert(0, fileName);
            if (files.Count > maxNumberOfFiles)
            {
                // For example, 11 entries lose the one at index 10.
                files.RemoveRange(maxNumberOfFiles, files.Count - maxNumberOfFiles);
            }
            SaveRecentFiles(files);
        }

        public void RemoveRecentFile(string fileName)
        {
            List<string> files = LoadRecentFiles();
            files.Remove(fileName);
            SaveRecentFiles(files);
        }

        private List<string> LoadRecentFiles()
        {
            List<string> files = new List<string>();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
            {
                for (int i = 0; i < maxNumberOfFiles; i++)
                {
                    // Missing or non-string values are skipped, and gaps close up. Slots 0 and 2
                    // alone load as a two-item list.
                    if (key.GetValue(i.ToString()) is string file)
                    {
                        files.Add(file);
                    }
                }
            }
            return files;
        }

        private void SaveRecentFiles(List<string> files)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
            {
                for (int i = 0; i < maxNumberOfFiles; i++)
                {
                    if (i < files.Count)
                    {
                        key.SetValue(i.ToString(), files[i]);
                    }
                    else
                    {
                        // Passing false means a missing value raises no error. This clears the
                        // slots left over when the list shrinks.
                        key.DeleteValue(i.ToString(), false);
                    }
                }
            }
            RefreshRecentFilesMenu(files);
        }

        private void RefreshRecentFilesMenu(List<string> files)
        {
            parentMenuItem.DropDownItems.Clear();
            foreach (string file in files)
            {
                // Each item's text is the file name, and the item is the sender passed to
                // onRecentFileClick.
                parentMenuItem.DropDownItems.Add(file, null, onRecentFileClick);
            }
            // An empty list leaves the menu disabled, with no separator and no Clear item.
            if (files.Count == 0)
            {
                parentMenuItem.Enabled = false;
                return;
            }
            parentMenuItem.Enabled = true;
            parentMenuItem.DropDownItems.Add(new ToolStripSeparator());
            parentMenuItem.DropDownItems.Add("Clear list", null, (sender, e) =>
            {
                // Saving an empty list deletes all ten values and rebuilds the now disabled menu,
                // all before the caller's handler runs.
                SaveRecentFiles(new List<string>());
                onClearRecentFilesClick(sender, e);
            });
        }
    }
}
