namespace JsonConfigEditor
{
   /// <summary>
   /// Splits paths on either separator, joining with the platform's separator in FullPath.
   /// </summary>
   public class FilePath
   {
      public string Path { get; private set; }
      public string Name { get; private set; }
      public string FullPath { get { return Path + System.IO.Path.DirectorySeparatorChar + Name; } }

      public FilePath( string path, string name )
      {
         Path = path;
         Name = name;
      }

      /// <summary>
      /// fullPath must contain a separator; otherwise LastIndexOfAny returns -1 and Substring throws.
      /// </summary>
      public FilePath( string fullPath )
      {
         Path = fullPath.Substring( 0, fullPath.LastIndexOfAny( new[] { '\\', '/' } ) );
         Name = fullPath.Substring( Path.Length + 1 );
      }
   }
}
