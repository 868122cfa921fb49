// Stand-in for UnityEngine.ParticleEmitter (legacy particles): only its emit switch.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}
