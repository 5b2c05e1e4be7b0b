/*
 * Wraps a tree-view node around a path that uses slashes or backslashes. It splits the path into a
 * directory part and a final name, and picks the "file" or "folder" image key.
 */
using System;
using System.Windows.Forms;

namespace JsonConfigEditor
{
	public class FileTreeNode : TreeNode
	{
		public String Path { get; private set; }
		public String FullObjectPath { get; private set; }
		public String ObjectName { get; private set; }
		public Boolean IsFile { get; private set; }

		public FileTreeNode(String fileName, Boolean isFile)
			: base(fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1))
		{
			RenamePath(fileName);
			IsFile = isFile;

			ImageKey = IsFile ? "file" : "folder";
            SelectedImageKey = IsFile ? "file" : "folder";
		}

        public void RenamePath(String fileName)
		{
			// For "a/b.json", pos is 1, so Path is "a" and ObjectName is "b.json". A name with no
			// separator makes Substring(0, -1) throw, so callers must pass at least one separator.
			Int32 pos = fileName.LastIndexOfAny(new[] { '\\', '/' });

			FullObjectPath = fileName;
			Path = fileName.Substring(0, pos);
			ObjectName = fileName.Substring(pos + 1);
			Text = ObjectName;
		}
	}
}
