/*
 * Scene component that exposes its asset as a UiDataStorageAsset and forwards Initialise and
 * Shutdown to it.
 */
using System;
using DallaVo.DataManagement;

namespace DallaVo.Ui
{
    public class UiDataStorage : DataStorage
    {
        public override Type AssetType => typeof(UiDataStorageAsset);
        public UiDataStorageAsset UiAsset => (UiDataStorageAsset)asset;

        public void Initialise(UiManager manager)
        {
            UiAsset.Initialise(manager);
        }

        public void Shutdown()
        {
            UiAsset.Shutdown();
        }

        protected virtual void OnValidate()
        {
            // Unity calls OnValidate in the editor when values load or change, so registration
            // with UiPanel repeats on each of those calls.
            UiPanel.RegisterDataStorage(this);
        }
    }
}
