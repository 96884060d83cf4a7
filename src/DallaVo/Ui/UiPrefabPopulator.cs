using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// Spawns a prefab under the populator, once, when the first refresh comes.
    /// </summary>
    public abstract class UiPrefabPopulator<TNode> : UiPopulator where TNode : UiDataStorageNode
    {
        [SerializeField] private GameObject prefab;
        [SerializeField] protected TNode prefabData;

        private GameObject instance;

        public override UiDataStorageNode Node
        {
            get { return prefabData; }
        }

        public override void Register(UiDataStorageNode node)
        {
            // The cast throws InvalidCastException if the node is not a TNode.
            prefabData = (TNode)node;
        }

        protected override bool Setup()
        {
            if (prefab != null && prefabData != null)
            {
                Initialise();
                return true;
            }

            return false;
        }

        protected virtual void Initialise()
        {
        }

        protected virtual GameObject Spawn()
        {
            return Instantiate(prefab, transform);
        }

        protected override void Refresh()
        {
            if (instance == null)
            {
                instance = Spawn();
            }
        }
    }
}
