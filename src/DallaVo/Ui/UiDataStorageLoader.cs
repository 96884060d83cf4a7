/*
 * Component that holds a UiDataStorageAsset reference set in the inspector and exposes it
 * read-only.
 */
using Unity;
using UnityEngine;

namespace DallaVo.Ui
{
    public class UiDataStorageLoader : UnityBehaviour
    {
        [SerializeField] private UiDataStorageAsset asset;

        public UiDataStorageAsset UiAsset => asset;
    }
}
