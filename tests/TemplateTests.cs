/*
 * xUnit tests that copy nodes into a fresh UiDataStorageAsset through one helper, which records
 * each original-to-copy pair in a shared reference map. They check the copies' types and listing
 * order, that a panel's button references point at earlier copies, and the display names a node
 * builds. xUnit makes a new instance per test, so each test gets its own asset, its own map and a
 * reset Host.
 */
using System;
using System.Linq;
using DallaVo.Ui;
using Template;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TemplateTests
    {
        private readonly UiDataStorageAsset asset = ScriptableObject.CreateInstance<UiDataStorageAsset>();
        /// <summary>
        /// Passed by ref to AddNode and filled by Add, so it covers every node added in the current
        /// test.
        /// </summary>
        private UiDataStorageNode.ReferenceMap map;

        public TemplateTests()
        {
            Host.Reset();
        }

        /// <summary>
        /// The pair is recorded after AddNode returns, so only nodes added earlier can be found by
        /// a later copy.
        /// </summary>
        private UiDataStorageNode Add(Type nodeType, UiDataStorageNode original)
        {
            var copy = asset.AddNode(ref map, nodeType, original);
            map.Add(original, copy);
            return copy;
        }

        [Fact]
        public void EachTemplateNodeTypeIsAddedAndListed()
        {
            var types = new[]
            {
                typeof(UiDataPanelGdpr), typeof(UiDataPanelGdprBanner), typeof(UiDataStorageNodeNamedSpriteValue),
                typeof(UiDataStorageNodeSelectorContinueLayout), typeof(UiDataStorageNodeSelectorContinueState),
                typeof(UiDataStorageNodeSelectorGdprMode), typeof(UiDataStorageNodeSelectorIdleMenu),
                typeof(UiDataStorageNodeSelectorIdleMenuState), typeof(UiDataStorageNodeSelectorIdleUnlock)
            };
            // The node type is known only at runtime, so the generic CreateInstance is called
            // through reflection.
            var added = types.Select(type => Add(type, (UiDataStorageNode)typeof(ScriptableObject).GetMethod("CreateInstance").MakeGenericMethod(type).Invoke(null, null))).ToList();

            Assert.Equal(types, added.Select(node => node.GetType()));
            // The asset lists the copies in the order they were added.
            Assert.Equal(added, asset.UiDataStorage);
            Assert.Same(added[0], asset.GetDataStorageList<UiDataPanelGdpr>().Single());
        }

        [Fact]
        public void PanelAddedAfterItsButtonsRefersToTheAddedCopies()
        {
            var accept = ScriptableObject.CreateInstance<UiDataStorageNodeButton>();
            var policy = ScriptableObject.CreateInstance<UiDataStorageNodeUrlButton>();
            var panel = ScriptableObject.CreateInstance<UiDataPanelGdpr>();
            panel.acceptButton = accept;
            panel.policyButton = policy;

            // The buttons go in before the panel so their copies are already in the map when the
            // panel is copied.
            var acceptCopy = Add(typeof(UiDataStorageNodeButton), accept);
            var policyCopy = Add(typeof(UiDataStorageNodeUrlButton), policy);
            var panelCopy = (UiDataPanelGdpr)Add(typeof(UiDataPanelGdpr), panel);

            Assert.Same(acceptCopy, panelCopy.acceptButton);
            Assert.Same(policyCopy, panelCopy.policyButton);
            Assert.Null(panelCopy.rejectButton);
            // The original panel still points at the original button.
            Assert.Same(accept, panel.acceptButton);
        }

        [Fact]
        public void NamedSpriteValueShowsItsSpriteName()
        {
            var node = Add(typeof(UiDataStorageNodeNamedSpriteValue), ScriptableObject.CreateInstance<UiDataStorageNodeNamedSpriteValue>());
            // With no custom identifier and no sprite name, the name is built from the type, the
            // index and empty parentheses.
            Assert.Equal("NamedSpriteValue 0 ()", node.GetDisplayName(0, null));

            node.customIdentifier = "Item";
            ((UiDataStorageNodeNamedSpriteValue)node).spriteName = "Coin";
            Assert.Equal("Item 2 (Coin)", node.GetDisplayName(2, null));
        }
    }
}
