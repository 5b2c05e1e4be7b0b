/*
 * Owner-draws JSONTreeNode items so that keys, punctuation and values appear in separate colours.
 * A selected or focused node is painted as a single highlighted string. Other nodes are drawn
 * piece by piece, and a running x offset places each piece after the previous one.
 */
using System.Drawing;
using System.Windows.Forms;
using PNetJson;

namespace JsonConfigEditor
{
   public class JsonTreeView : TreeView
   {
      protected override void OnDrawNode( DrawTreeNodeEventArgs e )
      {
         // Only JSONTreeNode items get drawn below, so any other node gets no drawing from this
         // override.
         e.DrawDefault = false;
         // This is an exact type check, so subclasses of JSONTreeNode are not drawn either.
         if( e.Node.GetType() == typeof( JSONTreeNode ) )
         {
            JSONTreeNode jnode = (JSONTreeNode)e.Node;
            Font font = jnode.NodeFont;
            if( font == null )
               font = this.Font;
            // Either state takes this path, which draws the whole Text in the highlight colours
            // and ignores the per-part colouring.
            if( ( e.State & TreeNodeStates.Focused ) == TreeNodeStates.Focused
               || ( e.State & TreeNodeStates.Selected ) == TreeNodeStates.Selected )
            {
               e.Graphics.FillRectangle( SystemBrushes.Highlight, e.Bounds );
               ControlPaint.DrawFocusRectangle( e.Graphics, e.Bounds,
                  SystemColors.HighlightText, SystemColors.Highlight );
               TextRenderer.DrawText( e.Graphics, jnode.Text, font, e.Bounds, SystemColors.HighlightText );
            }
            else
            {
               // Unkeyed leaves are drawn as one string: brown for strings, green for numbers, and
               // black otherwise.
               if( jnode.ShowType == JSONTreeNode.ShowingType.Value )
               {
                  Color color = Color.Black;
                  switch( jnode.JValue.Type )
                  {
                  case JSONValueType.STRING:
                     color = Color.Brown;
                     break;
                  case JSONValueType.NUMBER:
                     color = Color.Green;
                     break;
                  }
                  TextRenderer.DrawText( e.Graphics, jnode.Text, font, e.Bounds, color );
               }
               else
               {
                  // width is the x offset for the next piece; every piece is drawn 2 pixels below
                  // the bounds' top.
                  int width = 0;
                  if( jnode.JValue.Type == JSONValueType.OBJECT ||
                      jnode.JValue.Type == JSONValueType.MATROSHKA )
                  {
                     TextRenderer.DrawText( e.Graphics, "{} ", font,
                        new Rectangle( e.Bounds.X + width, e.Bounds.Y + 2, e.Bounds.Width - width, e.Bounds.Height ),
                        Color.Black, TextFormatFlags.Default );
                     // Each measured width has 7 pixels taken off before it is used as the offset.
                     width = TextRenderer.MeasureText( "{} ", font ).Width - 7;
                  }
                  if( jnode.JValue.Type == JSONValueType.ARRAY )
                  {
                     TextRenderer.DrawText( e.Graphics, "[] ", font,
                        new Rectangle( e.Bounds.X + width, e.Bounds.Y + 2, e.Bounds.Width - width, e.Bounds.Height ),
                        Color.Black, TextFormatFlags.Default );
                     width = TextRenderer.MeasureText( "[] ", font ).Width - 7;
                  }
                  TextRenderer.DrawText( e.Graphics, jnode.JKey, font,
                     new Rectangle( e.Bounds.X + width, e.Bounds.Y + 2, e.Bounds.Width - width, e.Bounds.Height ),
                     Color.Blue, TextFormatFlags.Default );
                  // Both is set only for leaf types, so no "{} " or "[] " prefix was drawn and
                  // width is still 0 here; that is why it is assigned rather than added to.
                  if( jnode.ShowType == JSONTreeNode.ShowingType.Both )
                  {
                     width = TextRenderer.MeasureText( jnode.JKey, font ).Width - 7;
                     TextRenderer.DrawText( e.Graphics, " : ", font,
                        new Rectangle( e.Bounds.X + width, e.Bounds.Y + 2, e.Bounds.Width - width, e.Bounds.Height ),
                        Color.Black, TextFormatFlags.Default );

                     Color color = Color.Black;
                     switch( jnode.JValue.Type )
                     {
                     case JSONValueType.STRING:
                        color = Color.Brown;
                        break;
                     case JSONValueType.NUMBER:
                        color = Color.Green;
                        break;
                     }
                     // This adds to the key's offset, so the value starts after "key : ". For
                     // example, if the key measures 40 and " : " measures 20, the value starts at
                     // (40-7)+(20-7)=46.
                     width += TextRenderer.MeasureText( " : ", font ).Width - 7;
                     TextRenderer.DrawText( e.Graphics, jnode.JVal, font,
                        new Rectangle( e.Bounds.X + width, e.Bounds.Y + 2, e.Bounds.Width - width, e.Bounds.Height ),
                        color, TextFormatFlags.Default );
                  }
               }
            }
         }
      }
   }
}
