/*
 * Tests the data storage assets and their node types against a UiManager. The constructor builds a
 * root with the manager and a UiDataStorage holding asset, plus a child with a UiDataStorageLoader
 * holding loaded, and plays a frame so the manager takes up both assets. Nodes are added to asset
 * through Add, which passes the shared map by reference to AddNode. The tests then drive timers,
 * text formatting, toggles, transform following and configuration printing directly, playing
 * frames where a node only updates on one.
 */
using System;
using System.Collections.Generic;
using DallaVo.Helper;
using DallaVo.Ui;
using UnityEngine;
using Xunit;
using Mask = DallaVo.Ui.UiDataStorageNodeTimeSpanText.TimeMask;
using Mode = DallaVo.Ui.UiDataStorageNodeTransform.FollowMode;
using Asset = DallaVo.Ui.UiDataStorageAsset;
using Timer = DallaVo.Ui.UiDataStorageNodeTimer;

namespace Tests
{
    public class StorageTests
    {
        private readonly UiManager manager;
        private readonly Asset asset = ScriptableObject.CreateInstance<Asset>();
        private readonly Asset loaded = ScriptableObject.CreateInstance<Asset>();
        private UiDataStorageNode.ReferenceMap map;

        public StorageTests()
        {
            Host.Reset();
            var root = new GameObject("ui");
            manager = root.AddComponent<UiManager>();
            Host.SetField(root.AddComponent<UiDataStorage>(), "asset", asset);
            var child = new GameObject("loader");
            child.transform.SetParent(root.transform, false);
            Host.SetField(child.AddComponent<UiDataStorageLoader>(), "asset", loaded);
            // The frame lets the manager pick up both assets, including the one held by the child
            // loader.
            Host.PlayFrame(0);
        }

        private T Add<T>() where T : UiDataStorageNode => asset.AddNode(ref map, ScriptableObject.CreateInstance<T>());

        [Fact]
        public void AddAndRemoveNodes()
        {
            var original = ScriptableObject.CreateInstance<Timer>();
            // AddNode stores a copy of the given node, names it and gives it this manager; the
            // list keeps the order of adding.
            var first = asset.AddNode(ref map, original, "first");
            var second = Add<Timer>();
            Assert.NotSame(original, first);
            Assert.Equal(("first", manager), (first.customIdentifier, first.Manager));
            Assert.Equal(new UiDataStorageNode[] { first, second }, asset.UiDataStorage);
            var fired = 0;
            first.OnEndTimeReached += () => ++fired;
            // An end time one second in the past would fire on the next frame, but the node is
            // removed first, so the handler never runs and the node reads as null afterwards.
            first.EndTime = manager.EpochSeconds - 1;
            asset.RemoveNode(typeof(Timer), first);
            Host.PlayFrame(0);
            Assert.Equal((0, true), (fired, first == null));
            Assert.Equal(new[] { second }, asset.GetDataStorageList<Timer>());
            asset.RemoveNode(typeof(Timer), second);
            // Removing a node that is already gone throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => asset.RemoveNode(typeof(Timer), second));
        }

        [Fact]
        public void ManagerInitialisesAndShutsDownAssets()
        {
            Assert.Equal((manager, manager), (asset.Manager, loaded.Manager));
            // Destroying the manager's object detaches it from both assets.
            UnityEngine.Object.Destroy(manager.gameObject);
            Assert.Equal((null, null), (asset.Manager, loaded.Manager));
        }

        [Fact]
        public void TimeSpanTextShowsMaskedParts()
        {
            var node = Add<UiDataStorageNodeTimeSpanText>();
            // 1 minute, 5 seconds and 30 milliseconds; the text stays unassigned until set below,
            // and with the starting mask it reads 01:05:30.
            node.Duration = new TimeSpan(0, 0, 1, 5, 30);
            Assert.False(node.text.Assigned);
            node.text.Value = "t";
            Assert.Equal("01:05:30", node.FormattedText);
            node.ClearMask();
            // An empty mask gives an empty string; each AddMask adds parts, so seconds and
            // milliseconds give 05:30.
            Assert.Equal("", node.FormattedText);
            node.AddMask(Mask.Seconds | Mask.Milliseconds);
            Assert.Equal("05:30", node.FormattedText);
            var changed = 0;
            node.text.changed += () => ++changed;
            node.ClearMask();
            node.AddMask(Mask.Minutes | Mask.Milliseconds);
            node.Duration = new TimeSpan(0, 0, 1, 0, 30);
            // Minutes with milliseconds skips the seconds, so 1 minute 0 seconds 30 ms reads
            // 01:30, and changing mask or duration raises text.changed.
            Assert.Equal((true, "01:30"), (changed > 0, node.FormattedText));
        }

        [Fact]
        public void TimerTextShowsUnitsUpToTheLimit()
        {
            var node = Add<Timer>();
            node.TimeRemaining = 3600;
            Assert.Equal("60m 0s", node.TimerText);
            // Each case sets unitLimit, then Duration: a limit of n keeps n units from the
            // largest, so 90061 seconds, 1d 1h 1m 1s, gives "1d " at limit 1 and "1d 1h 1m " at 3;
            // limit 0 goes down to the last non-zero unit, as 86401 gives "1d 0h 0m 1s", while
            // exactly 86400 reads "24h ".
            var cases = new[] { (90000, 0, "1d 1h "), (86401, 0, "1d 0h 0m 1s"), (86400, 0, "24h "), (90061, 1, "1d "), (90061, 2, "1d 1h "), (90061, 3, "1d 1h 1m "), (3661, 1, "1h "), (3661, 2, "1h 1m "), (61, 1, "1m ") };
            foreach (var (seconds, limit, text) in cases)
            {
                Host.SetField(node, "unitLimit", limit);
                node.Duration = seconds;
                Assert.Equal(text, node.TimerText);
            }
        }

        [Fact]
        public void TimerCountsDownToEndTime()
        {
            var node = Add<Timer>();
            var fired = 0;
            node.OnEndTimeReached += () => ++fired;
            node.EndTime = manager.EpochSeconds + 100;
            // TimeRemaining counts from the manager's epoch seconds, so it may read just under
            // 100.
            Assert.InRange(node.TimeRemaining, 99, 100);
            node.EndTime = manager.EpochSeconds - 5;
            node.text.Value = "Done";
            Host.PlayFrame(0);
            Host.PlayFrame(0);
            // The end event fires once over two frames, not on each, and the text then reads 0s;
            // with disableAtZero set, the assigned text Done is shown instead.
            Assert.Equal((1, "0s"), (fired, node.FormattedText));
            Host.SetField(node, "disableAtZero", true);
            Assert.Equal("Done", node.FormattedText);
        }

        [Fact]
        public void ToggleNotifiesSubscribersOrElseTheManager()
        {
            var toggle = Add<UiDataStorageNodeToggle>();
            var notes = new List<UiNotification>();
            manager.notificationTriggered += notes.Add;
            // With no tickedAction subscribers the change goes to the manager as a
            // UiToggleNotification and ticked is updated.
            toggle.OnTickedChanged(true);
            var note = Assert.IsType<UiToggleNotification>(Assert.Single(notes));
            Assert.Equal((toggle, true, true), (note.Node, note.Value, toggle.ticked.Value));
            var got = new List<bool>();
            toggle.tickedAction += value => got.AddRange(new[] { value, toggle.ticked.Value });
            // Once a tickedAction subscriber exists, it gets the value with ticked already
            // updated, and no further notification is sent.
            toggle.OnTickedChanged(false);
            Assert.Equal(new[] { false, false }, got);
            Assert.Single(notes);
        }

        [Fact]
        public void TransformInstancesAreQueriedAndFollowed()
        {
            var leader = Add<UiDataStorageNodeTransform>();
            var follower = Add<UiDataStorageNodeTransform>();
            var offset = new Vector3(10, 20);
            // Registers or updates instance id with position (v, v, v), rectangle (v, v, 1, 1) and
            // rotation v.
            void Place(string id, float v, bool on = true) => leader.RegisterInstance(id, on, new Vector3(v, v, v), new Rect(v, v, 1, 1), v);
            // The instance with the empty id is not counted, so InstanceCount below is 2, for a
            // and b.
            Place("", 0);
            Place("a", 1, false);
            // Without an id the follower takes the first enabled instance; a is disabled, so
            // placing b gives b's rectangle plus the offset, (11, 21).
            follower.FollowOtherElement(leader, Mode.Rectangle, offset);
            Place("b", 2);
            Assert.Equal(new Rect(11, 21, 1, 1), follower.screenRectangle.Value);
            Assert.True(leader.TryGetEnabledInstance(out var id) && id == "b");
            Assert.Equal((2, false, 1f, true), (leader.InstanceCount, leader.FirstInstanceEnabled, leader.FirstInstanceRotation, leader.GetInstanceEnabled("b")));
            follower.FollowOtherElement(leader, Mode.Position, offset, "b");
            // Following b by id, an update of a assigns nothing, while b at 4 gives (14, 24, 4):
            // the offset adds to x and y only.
            Place("a", 3);
            Assert.False(follower.screenPosition.Assigned);
            Place("b", 4);
            Assert.Equal(new Vector3(14, 24, 4), follower.screenPosition.Value);
            follower.FollowOtherElement(leader, Mode.Rectangle, offset, "b");
            Place("b", 5);
            // Back to no id, a is now enabled and comes first, so the next placement gives a's
            // (13, 23, 3), and the rectangle from b at 5 is kept.
            follower.FollowOtherElement(leader, Mode.Position, offset);
            Place("b", 6);
            Assert.Equal((new Rect(15, 25, 1, 1), new Vector3(13, 23, 3)), (follower.screenRectangle.Value, follower.screenPosition.Value));
            follower.UnfollowOtherElement();
            Place("a", 7);
            follower.FollowOtherElement(leader, Mode.Position, offset);
            // After the leader shuts down, placing a again leaves the follower's last position
            // unchanged.
            leader.OnShutdown();
            Place("a", 8, false);
            Assert.Equal(new Vector3(13, 23, 3), follower.screenPosition.Value);
            leader.UnregisterInstance("b");
            // Unregistering b leaves only a, which is disabled.
            Assert.Equal((1, false), (leader.InstanceCount, leader.HasEnabledInstance()));
        }

        [Fact]
        public void ConfigurationListsValues()
        {
            var config = ScriptableObject.CreateInstance<ApplicationConfiguration>();
            (config.CurrentPlatform, config.CurrentPlatformIndex, config.CurrentPlatformName) = (ApplicationConfiguration.Platform.iOS, 3, "iPhone");
            (config.branch, config.commitHash) = ("main", "abc");
            // ToString prints the type name and each of these fields as name = value.
            Assert.Equal("ApplicationConfiguration { CurrentPlatform = iOS, CurrentPlatformIndex = 3, CurrentPlatformName = iPhone, branch = main, commitHash = abc }", config.ToString());
        }
    }
}
