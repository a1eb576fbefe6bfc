/*
 * Contract resolving an image from folder and file names and checking a path.
 */
namespace Myapp
{
    public interface IMypath
    {
        string GetImage(string foldername, string filename);
        bool CheckFile(string filename);

    }

  
}
