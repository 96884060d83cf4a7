/*
 * Drives a GameObject's active state from a boolean held in a UiDataStorageNodeEnable. Register
 * stores the node, and Setup wraps the node's enabledSelf together with the object's current
 * activeSelf in a BooleanValue. That value is registered for observation, and Refresh copies its
 * Value to SetActive.
 */
using ExtendedSerialisationBehaviour;
using UnityEngine;

namespace DallaVo.Ui
{
    public class UiEnablePopulator : UiPopulator
    {
        [SerializeField, NullPrefabSerialisation]
        private UiDataStorageNodeEnable enableData;

        [SerializeField]
        private GameObject enableGameObject;

        public UiPopulator.BooleanValue enabledSelf;

        public override UiDataStorageNode Node
        {
            get { return enableData; }
        }

        protected override bool useObservers
        {
            get { return true; }
        }

        public override void Register(UiDataStorageNode node)
        {
            // The cast throws InvalidCastException if the node is of any other node type.
            enableData = (UiDataStorageNodeEnable)node;
        }

        protected override void RegisterObservers()
        {
            base.RegisterObservers();
            // Observes enabledSelf on top of the base observers, so changes to it can trigger
            // Refresh.
            RegisterForObservation(enabledSelf);
        }

        protected override void UnregisterObservers()
        {
            base.UnregisterObservers();
            UnregisterForObservation(enabledSelf);
        }

        protected override bool Setup()
        {
            if (enableData != null && enableGameObject != null) {
                // Replaces any existing enabledSelf, pairing the node's flag with the object's
                // present active state.
                enabledSelf = new UiPopulator.BooleanValue(enableData.enabledSelf, enableGameObject.activeSelf);
                return true;
            }
            // Setup reports failure when either the node or the target object is missing.
            return false;
        }

        protected override void Refresh()
        {
            enableGameObject.SetActive(enabledSelf.Value);
        }
    }
}
