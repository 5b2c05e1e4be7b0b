/*
 * Sorts tree nodes with non-file nodes first, then by text; the 100 weight lets IsFile outrank the
 * text comparison.
 */
using System.Collections;
using System.Windows.Forms;

namespace JsonConfigEditor
{
   public class FileTreeNodeSorter : IComparer
   {
      public int Compare(object x, object y)
      {
         return ( (FileTreeNode)x ).IsFile.CompareTo( ( (FileTreeNode)y ).IsFile ) * 100
            + ( (FileTreeNode)x ).Text.CompareTo( ( (FileTreeNode)y ).Text );
      }
   }
}
