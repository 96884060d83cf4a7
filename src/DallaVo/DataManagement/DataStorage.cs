using System;
using UnityEngine;

namespace DallaVo.DataManagement
{
    /// <summary>
    /// A component that holds a data storage asset of the type AssetType names.
    /// </summary>
    public abstract class DataStorage : MonoBehaviour
    {
        [SerializeField] protected DataStorageAsset asset;

        public abstract Type AssetType { get; }
    }
}
