/*
 * Lightweight panel exposing only close and settings button nodes; it has no logic.
 */
using UnityEngine;

using DallaVo.DataManagement;
using DallaVo.Ui;

namespace Template
{
	public class UiDataPanelGdprBanner : UiDataStorageNodePanel
	{
		// node references

		public UiDataStorageNodeButton closeButton;
		public UiDataStorageNodeButton settingsButton;
	}
}
