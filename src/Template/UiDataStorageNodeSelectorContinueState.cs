/*
 * Binds the bitmask enumeration selector to the ContinueButton enumeration, with no added members.
 */
using System;
using UnityEngine;

using DallaVo.Ui;

namespace Template
{
	[Serializable]
	public class UiDataStorageNodeSelectorContinueState : UiDataStorageNodeSelectorBitmaskEnumeration<TemplateGameManager.ContinueButton>
	{

	}
}
