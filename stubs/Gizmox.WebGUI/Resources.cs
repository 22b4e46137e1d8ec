// Stand-in for Visual WebGUI's resource handles: a handle names a file under the site's
// Resources/Images folder.
namespace Gizmox.WebGUI.Common.Resources
{
    public class ResourceHandle
    {
        public string File { get; set; }
    }

    public class ImageResourceHandle : ResourceHandle
    {
        public ImageResourceHandle()
        {
        }

        public ImageResourceHandle(string file)
        {
            File = file;
        }
    }
}
