/*
 * A sprite value that appends its spriteName to the inherited display name.
 */
using System;
using UnityEngine;

using DallaVo.Ui;

namespace Template
{
	[Serializable]
	public class UiDataStorageNodeNamedSpriteValue : UiDataStorageNodeSpriteValue
	{
		public string spriteName;

		public override string GetDisplayName(int index, DallaVo.DataManagement.DataStorageNode[] nodeList)
		{
			// If base returns "Item 2" and spriteName is "coin", this gives "Item 2 (coin)". A
			// null spriteName concatenates as empty, giving "Item 2 ()".
			return base.GetDisplayName(index, nodeList) + " (" + spriteName + ")";
		}

	}
}
