// Stand-in for the outside UI-particles package: a UI graphic that shows the particle system on its own object.
using UnityEngine;
using UnityEngine.UI;

namespace UiParticles
{
    public class UiParticles : MaskableGraphic
    {
        public ParticleSystem ParticleSystem => GetComponent<ParticleSystem>();
    }
}
