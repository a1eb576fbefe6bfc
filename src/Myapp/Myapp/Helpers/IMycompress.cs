/*
 * Contract to extract a named file, plus an ExtractShow variant.
 */
using Myapp;   
  
namespace Myapp   
{   
    public interface IMycompress   
    {  
        void Extract(string filename);
        void ExtractShow(string filename);
    }   
}
