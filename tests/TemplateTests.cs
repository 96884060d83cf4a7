using DallaVo.Ui;
using Template;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TemplateTests
    {
        [Fact]
        public void NamedSpriteValueShowsItsSpriteName()
        {
            var node = ScriptableObject.CreateInstance<UiDataStorageNodeNamedSpriteValue>();
            node.customIdentifier = "Item";
            node.spriteName = "Coin";
            Assert.Equal("Item 2 (Coin)", node.GetDisplayName(2, null));
        }
    }
}
