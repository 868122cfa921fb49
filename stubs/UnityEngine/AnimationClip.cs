// Stand-in for UnityEngine.AnimationClip (an asset; no member is used).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
