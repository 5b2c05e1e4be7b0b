/*
 * Reads a tool strip item's tag, a JSON text such as {"enabled":"JsonFormActive"}, into an enabled
 * mode; Enum.Parse is case-sensitive and throws for names it does not know.
 */
using System;
using PNetJson;

namespace JsonConfigEditor
{
   public class ToolStripTag
   {
      public enum ToolStripTagEnabled { True, False, EditFormActive, JsonFormActive }

      public ToolStripTagEnabled Enabled;

      public static ToolStripTag Parse( string tag )
      {
         JSONValue jv = JSONValue.Parse( tag );
         return new ToolStripTag
         {
            Enabled = (ToolStripTagEnabled)Enum.Parse( typeof( ToolStripTagEnabled ), (string)jv["enabled"] ),
         };
      }
   }
}
