/*
 * Builds a WinForms tree node for one JSON value, recursing so that an object or array node gets a
 * child node for each member or element. Each node keeps its key, its value text and a ShowType,
 * which JsonTreeView reads to decide how to draw it.
 */
using System;
using System.Windows.Forms;
using PNetJson;

namespace JsonConfigEditor
{
   public class JSONTreeNode : TreeNode
   {
      public JsonForm Form { get; set; }
      /// <summary>
      /// Key marks container nodes, Value marks unkeyed leaves such as array elements, and Both
      /// marks keyed leaves drawn as "key : value".
      /// </summary>
      public enum ShowingType { Key, Value, Both }
      public string JKey { get; private set; }
      public string JVal { get; private set; }
      public JSONValue JValue { get; private set; }
      public ShowingType ShowType { get; private set; }

      public JSONTreeNode( string key, JSONValue jvalue, JsonForm form )
      {
         Form = form;
         JKey = key;
         JValue = jvalue;
         // With a null jvalue, Text, JVal and JValue stay unset and ShowType keeps its default,
         // Key.
         if( jvalue != null )
         {
            switch( JValue.Type )
            {
            case JSONValueType.OBJECT:
            case JSONValueType.MATROSHKA:
               Text = "{} " + JKey;
               ShowType = ShowingType.Key;
               // Each child is built by the same constructor, so the whole subtree is created
               // eagerly here.
               foreach( var item in JValue.Obj )
               {
                  var tn = new JSONTreeNode( item.Key, item.Value, form );
                  this.Nodes.Add( tn );
               }
               break;
            case JSONValueType.ARRAY:
               Text = "[] " + JKey;
               ShowType = ShowingType.Key;
               foreach( JSONValue item in JValue.Array )
               {
                  // Array elements get an empty key, which makes leaf elements fall into the Value
                  // branch below.
                  var tn = new JSONTreeNode( "", item, form );
                  this.Nodes.Add( tn );
               }
               break;
            case JSONValueType.STRING:
               JVal = JValue.Str;
               // For example, key "port" with string "80" gives Text "port : 80" and ShowType
               // Both, while key "" gives Text "80" and ShowType Value.
               if( JKey == "" )
               {
                  Text = JVal;
                  ShowType = ShowingType.Value;
               }
               else
               {
                  Text = JKey + " : " + JVal;
                  ShowType = ShowingType.Both;
               }
               break;
            case JSONValueType.NUMBER:
               JVal = JValue.Number.ToString();
               if( JKey == "" )
               {
                  Text = JVal;
                  ShowType = ShowingType.Value;
               }
               else
               {
                  Text = JKey + " : " + JVal;
                  ShowType = ShowingType.Both;
               }
               break;
            case JSONValueType.BOOLEAN:
               JVal = JValue.Boolean.ToString();
               if( JKey == "" )
               {
                  Text = JVal;
                  ShowType = ShowingType.Value;
               }
               else
               {
                  Text = JKey + " : " + JVal;
                  ShowType = ShowingType.Both;
               }
               break;
            // Any other type, including a JSON null, is shown with the literal text "Null".
            default:
               JVal = "Null";
               if( JKey == "" )
               {
                  Text = JVal;
                  ShowType = ShowingType.Value;
               }
               else
               {
                  Text = JKey + " : " + JVal;
                  ShowType = ShowingType.Both;
               }
               break;
            }
         }
      }
   }
}
