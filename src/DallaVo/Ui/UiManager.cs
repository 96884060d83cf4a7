using System;
using System.Collections.Generic;
using System.Linq;
using DallaVo.Execution;
using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// Initialises the UI data storages on its object and below it, and the assets their loaders hold; updates
    /// the nodes registered for it, and hands notifications to the game.
    /// </summary>
    public class UiManager : MonoBehaviour
    {
        private readonly Dictionary<UpdateType, List<UiDataStorageNode>> updateMap = new Dictionary<UpdateType, List<UiDataStorageNode>>();

        private UiDataStorage[] dataStorageList = new UiDataStorage[0];
        private UiDataStorageAsset[] loadedAssetList = new UiDataStorageAsset[0];

        public event Action<UiNotification> notificationTriggered;

        /// <summary>
        /// Now, in whole UTC seconds since 1970.
        /// </summary>
        public int EpochSeconds => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public void Trigger(UiNotification notification)
        {
            notificationTriggered?.Invoke(notification);
        }

        internal void RegisterForUpdate(UiDataStorageNode node, UpdateType updateType)
        {
            if (!updateMap.TryGetValue(updateType, out var nodeList))
            {
                updateMap[updateType] = nodeList = new List<UiDataStorageNode>();
            }

            if (!nodeList.Contains(node))
            {
                nodeList.Add(node);
            }
        }

        internal void UnregisterForUpdate(UiDataStorageNode node, UpdateType updateType)
        {
            if (updateMap.TryGetValue(updateType, out var nodeList))
            {
                nodeList.Remove(node);
            }
        }

        protected virtual void Start()
        {
            dataStorageList = GetComponentsInChildren<UiDataStorage>();
            loadedAssetList = GetComponentsInChildren<UiDataStorageLoader>().Select(loader => loader.UiAsset).ToArray();

            Array.ForEach(dataStorageList, dataStorage => dataStorage.Initialise(this));
            Array.ForEach(loadedAssetList, asset => asset.Initialise(this));
        }

        /// <summary>
        /// Updates a copy of the list, so a node may unregister while it is updated.
        /// </summary>
        protected virtual void Update()
        {
            if (updateMap.TryGetValue(UpdateType.Update, out var nodeList))
            {
                foreach (var node in nodeList.ToArray())
                {
                    node.OnUpdate();
                }
            }
        }

        protected virtual void OnDestroy()
        {
            Array.ForEach(dataStorageList, dataStorage => dataStorage.Shutdown());
            Array.ForEach(loadedAssetList, asset => asset.Shutdown());
        }
    }
}
