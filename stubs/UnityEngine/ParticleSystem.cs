// Stand-in for the game engine (Unity): ParticleSystem, a plain component (no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }
}
