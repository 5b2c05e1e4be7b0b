namespace JsonConfigEditor
{
   /// <summary>
   /// Splits paths on backslash only, joining with a single backslash in FullPath.
   /// </summary>
   public class FilePath
   {
      public string Path { get; private set; }
      public string Name { get; private set; }
      public string FullPath { get { return Path + '\\' + Name; } }

      public FilePath( string path, string name )
      {
         Path = path;
         Name = name;
      }

      /// <summary>
      /// fullPath must contain a backslash; otherwise LastIndexOf returns -1 and Substring throws.
      /// </summary>
      public FilePath( string fullPath )
      {
         Path = fullPath.Substring( 0, fullPath.LastIndexOf( '\\' ) );
         Name = fullPath.Substring( Path.Length + 1 );
      }
   }
}
