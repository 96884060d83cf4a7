/*
 * Declares the fields of a GDPR consent panel, all public so they can be assigned from outside,
 * and adds no behaviour of its own. The fields reference the panel's nodes: the mode selector, the
 * fade animation, buttons, consent switches, access-request text entries and URL buttons. The last
 * three fields are default strings.
 */
using UnityEngine;

using DallaVo.DataManagement;
using DallaVo.Ui;

namespace Template
{
	public class UiDataPanelGdpr : UiDataStorageNodePanel
	{
		// node references

		public UiDataStorageNodeSelectorGdprMode modeSelector;

		/// <summary>
		/// Set like every other node field here; this class never reads it.
		/// </summary>
		public UiDataStorageNodeAnimate fadeAnimate;

		public UiDataStorageNodeButton acceptButton;
		public UiDataStorageNodeButton rejectButton;
		public UiDataStorageNodeButton closeButton;
		public UiDataStorageNodeButton settingsButton;

		public UiDataStorageNodeSwitch ageSwitch;
		public UiDataStorageNodeSwitch analyticsSwitch;
		public UiDataStorageNodeSwitch adsSwitch;

		public UiDataStorageNodeButton informationButton;
		public UiDataStorageNodeButton forgetButton;
		public UiDataStorageNodeButton accessButton;
		public UiDataStorageNodeButton backButton;

		public UiDataStorageNodeText accessTitleText;
		public UiDataStorageNodeTextEntryButton nameButton;
		public UiDataStorageNodeRawText nameText;
		public UiDataStorageNodeTextEntryButton emailButton;
		public UiDataStorageNodeRawText emailText;
		public UiDataStorageNodeButton sendButton;

		public UiDataStorageNodeRawText idfaText;

		public UiDataStorageNodeUrlButton policyButton;
		public UiDataStorageNodeUrlButton partnerButton;

		public UiDataStorageNodeUrlButton iosResetButton;
		public UiDataStorageNodeUrlButton androidResetButton;

		public UiDataStorageNodeSelectorToggle limitedSelector;
		public UiDataStorageNodeSelectorDevice deviceSelector;

		// properties

		public string webClose = "Close";

		/// <summary>
		/// Alternative title strings with inspector-editable defaults; nothing in this class picks
		/// between them or assigns them to accessTitleText.
		/// </summary>
		public string accessTitle = "Access my data";
		public string deleteTitle = "Delete my data";
	}
}
