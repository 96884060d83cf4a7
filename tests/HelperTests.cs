using System;
using System.Globalization;
using System.Linq;
using DallaVo.Helper;
using DallaVo.Hierarchy;
using DallaVo.Maths;
using DallaVo.Ui;
using Template;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DallaVo.Helper.DebugHelper;
using Mode = DallaVo.Ui.SkewImage.SkewMode;
using Side = DallaVo.Ui.SkewImage.UniformSide;

namespace Tests
{
    public class HelperTests : IInitialiser, IHandle
    {
        /// <summary>
        /// Counts IHandle.Cancel calls; CancelAndMakeDefault expects exactly 2.
        /// </summary>
        private int cancels;
        private readonly Vector3 a = new(1, 2, 3), b = new(4, 5, 6), c = new(7, 8, 9);

        public HelperTests() => Host.Reset();

        void IInitialiser.Initialise(GameObject gameObject) => gameObject.name = "made";

        void IHandle.Cancel() => ++cancels;

        [Fact]
        public void DrawLineUsesItsAttributes()
        {
            var red = new Color(1, 0, 0);
            // With no attributes a line is white, lasts 0 seconds and is depth-tested; the
            // constructors fill colour, then duration, then the depth-test flag.
            DrawLine(a, b);
            DrawLine(a, b, new LineAttributes(red));
            DrawLine(a, b, new LineAttributes(red, 2));
            DrawLine(a, b, new LineAttributes(red, 2, false));
            Assert.Equal(new[] { (a, b, Color.white, 0f, true), (a, b, red, 0f, true), (a, b, red, 2f, true), (a, b, red, 2f, false) },
                Debug.lines.Select(l => (l.start, l.end, l.color, l.duration, l.depthTest)));
        }

        [Fact]
        public void FanAndStrip()
        {
            // A fan joins the first point to each later one, (a, b) and (a, c); a strip joins
            // neighbours, (a, b) and (b, c).
            DrawLineFan(new[] { a, b, c });
            DrawLineStrip(new[] { a, b, c });
            Assert.Equal(new[] { (a, b), (a, c), (a, b), (b, c) }, Debug.lines.Select(l => (l.start, l.end)));
        }

        [Fact]
        public void ArrowHasFourFins()
        {
            // The first overload takes an end point and the others a direction with a length that
            // defaults to 1, so the three arrows have lengths 4, 1 and 3.
            DrawArrow(a, a + Vector3.right * 4);
            AssertArrow(Vector3.right * 4);
            DrawArrow(a, Normal.up);
            AssertArrow(Vector3.up);
            DrawArrow(a, Normal.up, 3);
            AssertArrow(Vector3.up * 3);
        }

        [Fact]
        public void ArrowAlongBackHasFins()
        {
            // A backward direction must get the same four perpendicular fins as the others.
            DrawArrow(a, a + Vector3.back * 4);
            AssertArrow(Vector3.back * 4);
        }

        [Fact]
        public void CrosshairAndSphere()
        {
            // The crosshair draws one line of half-length 2 through a along right, down and back,
            // in that order.
            DrawCrosshair(a, 2);
            Assert.Equal(new[] { Vector3.right, Vector3.down, Vector3.back }.Select(v => (a - v * 2, a + v * 2)), Debug.lines.Select(l => (l.start, l.end)));
            Debug.lines.Clear();
            DrawSphere(a, 2, 8);
            // 8 segments on each of 3 circles gives 24 lines; line i lies on circle i / 8, which
            // has zero x, then y, then z, and each chord is 2 * 2 * sin(22.5°) ≈ 1.5307.
            Assert.Equal(24, Debug.lines.Count);
            for (var i = 0; i < 24; ++i)
            {
                var (start, end) = (Debug.lines[i].start - a, Debug.lines[i].end - a);
                Assert.Equal(2, end.magnitude, 4);
                Assert.Equal(0, new[] { end.x, end.y, end.z }[i / 8], 4);
                Assert.Equal(1.5307, (end - start).magnitude, 4);
            }
        }

        [Fact]
        public void GuiMessages()
        {
            // Gives Camera.main a camera for the message placed above an object.
            new GameObject("camera", typeof(Camera));
            GuiHelper.RenderGuiFullscreenMessage("Hi", 20);
            GuiHelper.RenderGuiMessageAboveObject("Hello", b);
            var (box, point) = (GUI.boxes[0], Camera.main.WorldToScreenPoint(b));
            Assert.Equal((new Rect(0, 0, Screen.width, Screen.height), "Hi", 20, TextAnchor.MiddleCenter, Color.white, "Hello"),
                (box.position, box.text, box.style.fontSize, box.style.alignment, box.style.normal.textColor, GUI.boxes[1].text));
            // The second box is 30 by 12 and centred on the object's screen x; its top is
            // Screen.height - point.y - 12 because GUI y grows downward, so its bottom edge sits
            // on the object's point.
            AssertRect(new Rect(point.x - 15, Screen.height - point.y - 12, 30, 12), GUI.boxes[1].position);
        }

        [Fact]
        public void CancelAndMakeDefault()
        {
            var held = this;
            // Cancel on null does nothing, and CancelAndMakeDefault cancels once and nulls the
            // reference, so its second call finds null and the count ends at 2.
            HandleHelper.Cancel(this);
            HandleHelper.Cancel<HelperTests>(null);
            HandleHelper.CancelAndMakeDefault(ref held);
            HandleHelper.CancelAndMakeDefault(ref held);
            Assert.Equal((null, 2), (held, cancels));
        }

        [Fact]
        public void TransformLocator()
        {
            var t = new GameObject("locator").transform;
            var locator = new TransformLocator(this, t);
            var turn = Quaternion.Euler(0, 90, 0);
            (locator.position, locator.rotation, locator.scale) = (a, turn, b);
            // Position and rotation pass through to the transform's world values and scale to its
            // localScale; the locator's forward matches the transform's.
            Assert.Equal((a, turn, b, a, turn, b, t.forward), (t.position, t.rotation, t.localScale, locator.position, locator.rotation, locator.scale, (Vector3)locator.forward));
            // AcquireComponent adds the component on first use and then returns the one already on
            // the object.
            Assert.Same(locator.AcquireComponent<Canvas>(), locator.AcquireComponent<Canvas>());
            Assert.Same(t.GetComponent<Canvas>(), locator.AcquireComponent<Canvas>());
            var prefab = new GameObject("prefab");
            prefab.transform.localPosition = c;
            // LinkChild reparents the prefab itself and keeps its local position c;
            // InstantiateChild clones under t, keeping c or taking b and turn as local values, and
            // each clone passes through Initialise, hence the name "made".
            locator.LinkChild(prefab.transform);
            var children = new[] { prefab, locator.InstantiateChild(prefab), locator.InstantiateChild(prefab, b, turn) };
            Assert.Equal(new[] { (t, c, "prefab"), (t, c, "made"), (t, b, "made") }, children.Select(g => (g.transform.parent, g.transform.localPosition, g.name)));
            Assert.Equal(turn, children[2].transform.localRotation);
        }

        [Fact]
        public void FollowerEasesToTarget()
        {
            var canvas = new GameObject("canvas").AddComponent<Canvas>();
            var moving = canvas.gameObject.AddComponent<RectTransform>();
            var followed = new GameObject("followed").AddComponent<RectTransform>();
            (moving.sizeDelta, followed.sizeDelta, followed.position) = (new(10, 10), new(20, 30), new(100, 50));
            var follower = canvas.gameObject.AddComponent<RectTransformFollower>();
            Host.SetField(follower, "canvas", canvas);
            Host.SetField(follower, "rectTransform", moving);
            Host.SetField(follower, "followTransform", followed);
            Host.SetField(follower, "displacement", 0.1f);
            // In one 0.5 s frame the size goes 90% of the way to the target: 10 to 19 toward 20,
            // and 10 to 28 toward 30.
            Host.PlayFrame(0.5f);
            AssertRect(new(80.95f, 31.9f, 19, 28), moving.GetScreenRectangle(canvas));
            Host.SetField(follower, "followTransform", null);
            // With no transform to follow, the follower eases toward its rectangle field instead:
            // 19 by 28 becomes 15.4 by 20.8, again 90% of the way toward 15 by 20.
            follower.rectangle = new(0, 0, 15, 20);
            Host.PlayFrame(0.5f);
            AssertRect(new(7.7719f, 2.44345f, 15.4f, 20.8f), moving.GetScreenRectangle(canvas));
        }

        [Fact]
        public void SkewImageShears()
        {
            var go = new GameObject("image");
            go.AddComponent<RectTransform>().sizeDelta = new(100, 50);
            var image = go.AddComponent<SkewImage>();
            // For a 100 by 50 quad centred on its pivot, the values fit vertices ordered
            // bottom-left, top-left, top-right, bottom-right: side one moves the bottom edge 50
            // right, side two the top edge, and centre splits it, 25 each way.
            AssertSkew(image, Mode.Horizontal, Side.SideOne, 22.5f, 0, -50, 50, 100);
            AssertSkew(image, Mode.Horizontal, Side.SideTwo, 22.5f, -50, 0, 100, 50);
            AssertSkew(image, Mode.Horizontal, Side.Center, 22.5f, -75, -25, 75, 25);
            // Vertical skew moves the left edge up 25 and the right edge down 25 from y = ±25.
            AssertSkew(image, Mode.Vertical, Side.Center, -45, 0, 50, 0, -50);
            (image.type, image.fillAmount) = (Image.Type.Filled, 0.5f);
            // The clone keeps the Filled type and half fill, so the quad spans x from -50 to 0
            // before its top edge moves 50.
            image = UnityEngine.Object.Instantiate(go).GetComponent<SkewImage>();
            AssertSkew(image, Mode.Horizontal, Side.SideTwo, 22.5f, -50, 0, 50, 0);
        }

        [Fact]
        public void LogoSplashTranslates()
        {
            var saved = CultureInfo.CurrentUICulture;
            // With culture de-DE the "DE" entry wins over the later "de" one, and a splash with
            // only a French entry leaves the scene text as it was.
            CultureInfo.CurrentUICulture = new("de-DE");
            var texts = new[] { Splash("en", "Loading", "DE", "Laden", "de", "Lade"), Splash("fr", "Chargement") };
            Host.PlayFrame(0);
            // Restored before asserting, so a failing check cannot leave the culture changed for
            // later tests.
            CultureInfo.CurrentUICulture = saved;
            Assert.Equal(new[] { "Laden", "Scene" }, texts.Select(text => text.text));
        }

        private static TextMeshProUGUI Splash(params string[] pairs)
        {
            var splash = new GameObject("splash").AddComponent<LogoSplash>();
            var text = splash.gameObject.AddComponent<TextMeshProUGUI>();
            // The nested Translation type is reached by name through reflection, and its array
            // gets one element per language and text pair.
            var type = typeof(LogoSplash).Assembly.GetType("Template.LogoSplash+Translation");
            var array = Array.CreateInstance(type, pairs.Length / 2);
            for (var i = 0; i < pairs.Length; ++i)
            {
                // The element is created on its language entry and reused for its text entry.
                array.SetValue(array.GetValue(i / 2) ?? Activator.CreateInstance(type), i / 2);
                Host.SetField(array.GetValue(i / 2), i % 2 == 0 ? "language" : "text", pairs[i]);
            }
            text.text = "Scene";
            Host.SetField(splash, "loadingTextLocalisation", array);
            Host.SetField(splash, "loadingText", text);
            return text;
        }

        private static void AssertSkew(SkewImage image, Mode mode, Side side, float angle, params float[] expected)
        {
            Host.SetField(image, "skewingMode", mode);
            Host.SetField(image, "uniformSide", side);
            Host.SetField(image, "skewAngle", angle);
            // Rebuild regenerates the mesh from the new fields; the first four vertices, one quad,
            // are compared on x or y by mode.
            image.Rebuild();
            var vertex = UIVertex.simpleVert;
            for (var i = 0; i < 4; ++i)
            {
                image.mesh.PopulateUIVertex(ref vertex, i);
                Assert.Equal(expected[i], mode == Mode.Horizontal ? vertex.position.x : vertex.position.y, 3);
            }
        }

        private void AssertArrow(Vector3 arrow)
        {
            // The shaft runs from the tip a + arrow back to a; each fin end is taken relative to
            // the point three quarters along, so a length 4 arrow needs four offsets of length 0.4
            // perpendicular to it, the first and third also perpendicular to each other.
            var fins = Debug.lines.Skip(1).Select(l => l.end - a - arrow * 0.75f).ToArray();
            Assert.Equal((a + arrow, a, 4), (Debug.lines[0].start, Debug.lines[0].end, fins.Length));
            // Cleared here so the next DrawArrow in the same test starts from an empty list; fins
            // was already copied by ToArray.
            Debug.lines.Clear();
            Assert.All(fins, f => Assert.Equal(arrow.magnitude / 10, f.magnitude, 4));
            Assert.All(fins, f => Assert.Equal(0, Vector3.Dot(f, arrow), 4));
            Assert.Equal(0, Vector3.Dot(fins[0], fins[2]), 4);
        }

        private static void AssertRect(Rect expected, Rect actual)
        {
            // Adds the lengths of the centre and size differences, so one tolerance covers all
            // four numbers.
            Assert.Equal(0, ((Vector3)(expected.center - actual.center)).magnitude + ((Vector3)(expected.size - actual.size)).magnitude, 3);
        }
    }
}
