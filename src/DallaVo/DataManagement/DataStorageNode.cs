using UnityEngine;

namespace DallaVo.DataManagement
{
    /// <summary>
    /// One entry of a DataStorageAsset.
    /// </summary>
    public class DataStorageNode : ScriptableObject
    {
        public DataStorageAsset asset;
        public string customIdentifier;

        /// <summary>
        /// The custom identifier when set, else the type name less the first of the asset's prefixes that it
        /// starts with; then the index. Example: "Toggle 2" for a UiDataStorageNodeToggle.
        /// </summary>
        public virtual string GetDisplayName(int index, DataStorageNode[] nodeList)
        {
            var name = customIdentifier;

            if (string.IsNullOrEmpty(name))
            {
                name = GetType().Name;
                foreach (var prefix in asset.NamePrefixList)
                {
                    if (name.StartsWith(prefix))
                    {
                        name = name.Substring(prefix.Length);
                        break;
                    }
                }
            }

            return name + " " + index;
        }
    }
}
