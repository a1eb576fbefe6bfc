/*
 * Plain data shape for one quote; Newtonsoft fills the settable properties by name when
 * QuoteWebservice deserializes a response.
 */
namespace Myapp
{
    public class QuoteJson
    {
        public QuoteJson()
        {

        }      
        public string Chapter { get; set; }
        public string ChapterName { get; set; }
        public string Text { get; set; }
        public string Id { get; set; }
        public string ScriptId { get; set; }
        public string TransId { get; set; }
    }
}
