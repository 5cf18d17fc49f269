// Stand-in for Mono.Android: Java.IO.File, a path on the phone's file system (here: a folder of this machine).
namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public override string ToString() => Path;
    }
}
