/*
 * Download contract taking a file URL; one DownloadNow overload also takes a Message.
 */
using Myapp;   
  
namespace Myapp   
{   
    public interface IMydownload   
    {
        void DownloadMe(string urlfile);
        void DownloadNow(string urlfile);
        void DownloadNow(string urlfile,Message message);
    }   
}
