// Stand-in for UnityEngine.AudioListener: the ears of the scene (its position is what sound distances are measured from).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
