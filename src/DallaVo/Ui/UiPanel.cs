using System.Collections.Generic;
using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// A UI panel. In the editor it keeps the data storages that were validated.
    /// </summary>
    public class UiPanel : MonoBehaviour
    {
        private static readonly HashSet<UiDataStorage> dataStorageSet = new HashSet<UiDataStorage>();

        public static void RegisterDataStorage(UiDataStorage dataStorage)
        {
            dataStorageSet.Add(dataStorage);
        }
    }
}
