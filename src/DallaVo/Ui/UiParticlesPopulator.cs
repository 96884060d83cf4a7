/*
 * Sets the start colour of a UiParticles component's particle system from a particles data node.
 * Setup requires both, and Initialise pairs the node's colour entry with the system's current
 * start colour.
 */
using UnityEngine;

namespace DallaVo.Ui
{
	public class UiParticlesPopulator : UiPopulator 
    {
        [SerializeField]
        private UiParticles.UiParticles particles;
        [SerializeField, ExtendedSerialisationBehaviour.NullPrefabSerialisation]
		private UiDataStorageNodeParticles particlesData;

		private UiPopulator.ColourValue colorValue;

		public override UiDataStorageNode Node { get { return particlesData; } }

		public override void Register(UiDataStorageNode node)
		{
			particlesData = (UiDataStorageNodeParticles)node;
		}

		protected override bool Setup()
		{
			if(particles != null && particlesData != null)
			{
				Initialise();
				return true;
			}

			return false;
		}

		private void Initialise()
		{
			colorValue = new UiPopulator.ColourValue(particlesData.colour, particles.ParticleSystem.main.startColor.color);
		}

		protected override void Refresh() 
        {
	        // main is a module struct that writes through to the system, so assigning startColor
	        // on this local copy takes effect.
	        var main = particles.ParticleSystem.main;
	        main.startColor = colorValue.Value;
        }
    }
}
