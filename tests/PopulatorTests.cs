/*
 * Checks the UI populators, which copy values from data storage nodes onto scene objects: enabling
 * a target, swapping button looks, taking an address from the keyboard, playing particle prefabs
 * and colouring particles. Each test gets a node from Node, which sets up a manager with a fresh
 * asset and plays one frame, and a populator from Add, which sets its private fields on an
 * inactive object. Activating that object starts the populator, and node changes then reach the
 * scene either at once or on the next Host.PlayFrame, as each test shows.
 */
using System;
using System.Linq;
using System.Reflection;
using DallaVo.Ui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PopulatorTests
    {
        private static readonly Color green = new Color(0, 1, 0), grey = new Color(0.5f, 0.5f, 0.5f), blue = new Color(0, 0, 1);

        public PopulatorTests()
        {
            Host.Reset();
        }

        private static T Node<T>() where T : UiDataStorageNode
        {
            // The storage sits next to a UiManager on one object, and the frame played after
            // adding the node lets the manager take it up before use.
            var manager = new GameObject("Manager", typeof(UiManager), typeof(UiDataStorage));
            var asset = ScriptableObject.CreateInstance<UiDataStorageAsset>();
            Host.SetField(manager.GetComponent<UiDataStorage>(), "asset", asset);
            var map = new UiDataStorageNode.ReferenceMap();
            // AddNode returns the node it stores, not the instance passed in, so that is the one
            // handed back.
            var node = asset.AddNode(ref map, ScriptableObject.CreateInstance<T>(), "Node");
            Host.PlayFrame(0);
            return node;
        }

        // On an inactive object, fields set; the caller activates it.
        private static T Add<T>(params object[] fields) where T : Component
        {
            var gameObject = new GameObject(typeof(T).Name);
            // Inactive so the component's startup callbacks wait until the fields below are in
            // place.
            gameObject.SetActive(false);
            var component = gameObject.AddComponent<T>();
            for (var i = 0; i < fields.Length; i += 2)
            {
                Host.SetField(component, (string)fields[i], fields[i + 1]);
            }

            return component;
        }

        [Fact]
        public void EnablePopulatorFollowsEnabledSelfUntilDisabled()
        {
            var node = Node<UiDataStorageNodeEnable>();
            var target = new GameObject("Target");
            var populator = Add<UiEnablePopulator>("enableData", node, "enableGameObject", target);
            populator.gameObject.SetActive(true);
            Assert.True(target.activeSelf);
            // Changes reach the target without a frame; once the populator is disabled they stop.
            node.enabledSelf.Value = false;
            Assert.False(target.activeSelf);
            node.enabledSelf.Value = true;
            Assert.True(target.activeSelf);
            populator.enabled = false;
            node.enabledSelf.Value = false;
            Assert.True(target.activeSelf);
        }

        [Fact]
        public void InteractablePopulatorSwapsEnabledAndDisabledLooks()
        {
            Array List(string type, string field, object value)
            {
                // Builds a one-element array of a private nested item type of
                // UiInteractablePopulator, with its one field set, as the populator's list fields
                // expect.
                var nested = typeof(UiInteractablePopulator).GetNestedType(type, BindingFlags.NonPublic);
                var list = Array.CreateInstance(nested, 1);
                var item = Activator.CreateInstance(nested, true);
                Host.SetField(item, field, value);
                list.SetValue(item, 0);
                return list;
            }

            var node = Node<UiDataStorageNodeTextEntryButton>();
            // Materials 0 and 1 are the enabled and disabled image looks, 3 the disabled text look
            // and 4 the text's own.
            var m = Enumerable.Range(0, 5).Select(i => new Material()).ToArray();
            node.colour.Value = green;
            node.disabledColour.Value = grey;
            node.material.Value = m[0];
            node.disabledMaterial.Value = m[1];
            node.disabledTextMaterial.Value = m[3];
            var image = new GameObject().AddComponent<DallaVoImage>();
            var listed = new GameObject().AddComponent<DallaVoImage>();
            var text = new GameObject().AddComponent<DallaVoTextMeshPro>();
            text.fontSharedMaterial = m[4];
            var button = new GameObject().AddComponent<Button>();
            button.image = image;
            var populator = Add<UiEmailEntryButtonPopulator>("textEntryData", node, "button", button, "allowImageChanges", true,
                "imageList", List("ImageReference", "image", listed), "textList", List("TextReference", "text", text));
            // The lists were set by reflection, not loaded by the serialiser, so the
            // deserialisation callback is run by hand.
            populator.OnAfterDeserialize();
            populator.gameObject.SetActive(true);

            // All three graphics take the node's colour; the images take the normal or disabled
            // material, while the text keeps its own material when enabled and takes the disabled
            // text material otherwise.
            void Check(bool on, Color colour)
            {
                Assert.Equal(on, button.interactable);
                Assert.Equal(new[] { colour, colour, colour }, new[] { image.color, listed.color, text.color });
                Assert.Equal(on ? new[] { m[0], m[0], m[4] } : new[] { m[1], m[1], m[3] }, new[] { image.material, listed.material, text.fontSharedMaterial });
            }

            Check(true, green);
            node.pressEnabled.Value = false;
            // The disabled look shows only after a frame.
            Host.PlayFrame(0);
            Check(false, grey);

            // Set up again: text from its original material; the click is forgotten.
            populator.OnPointerClick(new PointerEventData());
            populator.enabled = false;
            populator.enabled = true;
            node.pressEnabled.Value = true;
            Host.PlayFrame(0);
            Check(true, green);
            Assert.Null(TouchScreenKeyboard.opened);

            // With no change flags only interactable follows the node: colours stay green and the
            // text keeps its material.
            Host.SetField(populator, "imageChangeFlags", (UiInteractablePopulator.ImageChangeFlags)0);
            node.pressEnabled.Value = false;
            Host.PlayFrame(0);
            Assert.False(button.interactable);
            Assert.Equal(new[] { green, green, green }, new[] { image.color, listed.color, text.color });
            Assert.Equal(m[4], text.fontSharedMaterial);
        }

        [Fact]
        public void EmailEntryButtonTakesAnAddressFromTheKeyboard()
        {
            var node = Node<UiDataStorageNodeTextEntryButton>();
            var alert = new GameObject().AddComponent<DallaVoImage>();
            var populator = Add<UiEmailEntryButtonPopulator>("textEntryData", node, "button", new GameObject().AddComponent<Button>(), "alertImage", alert);
            populator.gameObject.SetActive(true);
            // The alert starts hidden.
            Assert.False(alert.enabled);

            foreach (var typed in new[] { "not-an-address", " someone@example.com " })
            {
                // Each click opens a keyboard on the next frame, set for a single-line email
                // address of up to 254 characters without autocorrection.
                populator.OnPointerClick(new PointerEventData());
                Host.PlayFrame(0);
                var keyboard = TouchScreenKeyboard.opened;
                Assert.Equal((TouchScreenKeyboardType.EmailAddress, false, false, 254), (keyboard.type, keyboard.autocorrection, keyboard.multiline, keyboard.characterLimit));
                keyboard.text = typed;
                keyboard.Finish();
                Host.PlayFrame(0);
                // The alert shows for text that is not an address and hides again once an address
                // is entered.
                Assert.Equal(typed == " someone@example.com ", !alert.enabled);
            }

            // The surrounding spaces are trimmed before the address is stored on the populator and
            // the node.
            Assert.Equal("someone@example.com", populator.CurrentText);
            Assert.Equal("someone@example.com", node.text.Value);
        }

        [Fact]
        public void ParticlePrefabPlaysWhileActive()
        {
            var node = Node<UiDataStorageNodeParticlePrefab>();
            var prefab = new GameObject("Prefab");
            prefab.AddComponent<ParticleSystem>();
            var child = new GameObject("Child");
            child.transform.SetParent(prefab.transform, false);
            child.AddComponent<ParticleSystem>();
            // The prefab has systems on its root and on a child, so one instance gives two.
            var populator = Add<UiParticlePrefabPopulator>("prefab", prefab, "prefabData", node);
            populator.gameObject.SetActive(true);
            Host.PlayFrame(0);
            // The instance is made under the populator on the first frame and stays stopped while
            // active is false.
            var systems = populator.GetComponentsInChildren<ParticleSystem>();
            Assert.Equal(2, systems.Length);
            Assert.False(systems.Any(item => item.isPlaying));

            node.active.Value = true;
            Host.PlayFrame(0);
            Assert.True(systems.All(item => item.isPlaying));
            // Systems stopped from outside are playing again two frames later while active stays
            // true.
            Array.ForEach(systems, item => item.Stop());
            Host.PlayFrame(0);
            Host.PlayFrame(0);
            Assert.True(systems.All(item => item.isPlaying));
            node.active.Value = false;
            Host.PlayFrame(0);
            Assert.False(systems.Any(item => item.isPlaying));

            node.active.Value = true;
            Host.PlayFrame(0);
            // Disabling and enabling act at once, without a frame, and enabling again reuses the
            // instance rather than making a second.
            populator.enabled = false;
            Assert.False(systems.Any(item => item.isPlaying));
            populator.enabled = true;
            Assert.True(systems.All(item => item.isPlaying));
            Assert.Equal(2, populator.GetComponentsInChildren<ParticleSystem>().Length);
        }

        [Fact]
        public void ParticlesFollowTheNodeColour()
        {
            var node = Node<UiDataStorageNodeParticles>();
            var system = new GameObject().AddComponent<ParticleSystem>();
            // main is a module handle, so setting startColor on this copy changes the system.
            var main = system.main;
            main.startColor = blue;
            var particles = system.gameObject.AddComponent<UiParticles.UiParticles>();
            var populator = Add<UiParticlesPopulator>("particles", particles, "particlesData", node);
            populator.gameObject.SetActive(true);
            Host.PlayFrame(0);
            // The start colour stays as set until the node colour is assigned and a frame passes.
            Assert.Equal(blue, system.main.startColor.color);
            node.colour.Value = green;
            Host.PlayFrame(0);
            Assert.Equal(green, system.main.startColor.color);
        }
    }
}
