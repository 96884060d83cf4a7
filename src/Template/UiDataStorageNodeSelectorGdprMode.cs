/*
 * Binds the generic enumeration selector to BaseTemplateGameManager.GdprMode, adding nothing else.
 */
using System;
using UnityEngine;

using DallaVo.Ui;

namespace Template
{
	[Serializable]
	public class UiDataStorageNodeSelectorGdprMode : UiDataStorageNodeSelectorEnumeration<BaseTemplateGameManager.GdprMode>
	{

	}
}
