/*
 * Contract for playing a sound identified by a file name.
 */
namespace Myapp
{
    public interface IMysound
    {
        void Play(string filename);
    }
}
