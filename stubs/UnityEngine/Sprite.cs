// Stand-in for UnityEngine.Sprite: an art reference known by its name (the pictures themselves are not here).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite()
        {
        }

        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
