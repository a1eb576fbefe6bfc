/*
 * Contract with two parameterless actions, BuyMe and RestoreMe, for an implementation.
 */
using Myapp;   
  
namespace Myapp   
{   
    public interface IMyinapp   
    {  
        void BuyMe();
        void RestoreMe();
    }   
}
