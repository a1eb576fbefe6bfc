using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Myapp
{
	public class StoreWebservice
	{
		public StoreWebservice(){}
		// Unpacks an asset pack off the UI thread: true when done, false when it failed.
		public async Task<bool> ExtractAsync(string filename){
			try{
				// An exception thrown inside the task surfaces at this await and becomes false.
				await Task.Run(() => DependencyService.Get<IMycompress>().Extract(filename));
				return true;
			}catch(Exception){
				return false;
			}
		}
	}
}
