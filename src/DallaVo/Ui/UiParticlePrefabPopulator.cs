/*
 * Spawns a particle prefab and plays or stops each ParticleSystem under it according to the active
 * value, using isActive to track whether they were started.
 */
using System;
using UnityEngine;

namespace DallaVo.Ui
{
	public class UiParticlePrefabPopulator : UiPrefabPopulator<UiDataStorageNodeParticlePrefab>
	{
		public UiPopulator.BooleanValue activeValue;

		private bool isActive;
		private ParticleSystem[] particleSystemList;

		public override void Awake()
		{
			base.Awake();
			// Empty rather than null, so OnDisable and Refresh can iterate before any Spawn.
			particleSystemList = new ParticleSystem[0];
		}

		protected override void Initialise()
		{
			base.Initialise();
			activeValue = new UiPopulator.BooleanValue(prefabData.active, false);
		}

		protected override GameObject Spawn()
		{
			var prefab = base.Spawn();
			particleSystemList = prefab.GetComponentsInChildren<ParticleSystem>();
			return prefab;
		}

		protected override void OnDisable()
		{
			Array.ForEach(particleSystemList, item => item.Stop());
			isActive = false;
			base.OnDisable();
		}
		
		protected override void Refresh()
		{
			base.Refresh();
			
			if(!isActive)
			{
				if(activeValue.Value)
				{
					Array.ForEach(particleSystemList, item => item.Play());
					isActive = true;
				}
			}
			else
			{
				if(!activeValue.Value)
				{
					Array.ForEach(particleSystemList, item => item.Stop());
					isActive = false;
				}
				else
				{
					// When active but no system is still playing, isActive drops to false, so a
					// still-true active value plays them again on the next Refresh.
					if (Array.FindIndex(particleSystemList, item => item.isPlaying) == -1)
						isActive = false;
				}
			}
		}
	}
}
