/*
 * Holds a message title, its content and a float named Surtime.
 */
namespace GARMERO.UI
{
    public struct UIGameMessageData
    {
        
        public string Title;
        public string Content;
        
        public float Surtime;
        
    }
}
