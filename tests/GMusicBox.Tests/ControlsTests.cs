/*
 * Tests the program's own controls apart from any form: a TrackBar driven by synthetic mouse
 * events, an Expander whose image follows the mouse, the ListView's designer default, and the
 * resources the forms load. Slider and Exp subclass the controls only to reach their protected
 * On... handlers, so a test can press, move and release with nothing on screen. The resource test
 * reads three form sources from the source tree and finds each typed resources.GetObject call with
 * a regular expression. It then loads the same name from the built assembly, so the sources and
 * the compiled resources have to stay in step.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace GMusicBox.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// "down" and "move" go to their own handlers; any other word raises OnMouseUp.
        /// </summary>
        class Slider : TrackBar
        {
            public void Mouse(string what, int x, int y)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                if (what == "down") OnMouseDown(e); else if (what == "move") OnMouseMove(e); else OnMouseUp(e);
            }
        }

        class Exp : Expander
        {
            public void Do(string what)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);
                // Any word other than enter, down, up and leave raises OnClick; the MouseEventArgs
                // is passed on as plain EventArgs where a handler takes that.
                if (what == "enter") OnMouseEnter(e); else if (what == "down") OnMouseDown(e);
                else if (what == "up") OnMouseUp(e); else if (what == "leave") OnMouseLeave(e); else OnClick(e);
            }
        }

        [Fact]
        public void AListViewHoldsTheDefaultItsDesignerDoesNotSave()
        {
            var p = System.ComponentModel.TypeDescriptor.GetProperties(typeof(ListView))["NeverShowHScrollBar"];
            // ShouldSerializeValue false on a fresh instance means the value there equals the
            // property's declared default, so the designer writes nothing for it.
            Assert.False(p.ShouldSerializeValue(new ListView()));
        }

        [Fact]
        public void TrackBarDragClampsAndRaisesEvents()
        {
            // 114 px wide: the 14 px thumb leaves 100 px for the range 0..1
            var t = new Slider { Size = new Size(114, 15), Minimum = 0, Maximum = 1, Value = 0.5 };
            int scroll = 0, end = 0, changed = 0;
            t.Scroll += (s, e) => scroll++;
            t.ScrollEnd += (s, e) => end++;
            t.ValueChanged += (s, e) => changed++;
            Assert.Equal("", t.AccessibleName);

            // A press jumps straight to the pointer: the 7 px half-thumb is taken off, so x = 32
            // gives (32 − 7) / 100 = 0.25.
            t.Mouse("down", 32, 5);
            Assert.Equal(0.25, t.Value, 6);
            // Far past the right end the value clamps to Maximum; ScrollEnd waits for the release.
            t.Mouse("move", 500, 5);
            Assert.Equal(1, t.Value);
            Assert.Equal(0, end);
            t.Mouse("up", 500, 5);
            // Scroll counted the press and the move, ScrollEnd the release, and ValueChanged the
            // two real changes 0.5 → 0.25 → 1.
            Assert.Equal(new[] { 2, 1, 2 }, new[] { scroll, end, changed });
            t.Mouse("move", 7, 5); // not dragging any more
            Assert.Equal(1, t.Value);

            t.Value += 0.05; // mnuVolumeAdd_Click at the top: clamped, still raised
            Assert.Equal(1, t.Value);
            Assert.Equal(3, changed);
            // Below Minimum the value clamps to 0 in the same way.
            t.Value = -2;
            Assert.Equal(0, t.Value);

            // MoveStep 4 cuts the range 0..1 into quarters and a set value lands on a step, so 0.3
            // reads back as 0.25.
            t.MoveStep = 4;
            t.Value = 0.3;
            Assert.Equal(0.25, t.Value, 6);
        }

        [Fact]
        public void ExpanderExpandsOnClickAndButtonSwapsImages()
        {
            // Three distinct bitmaps, so Assert.Same shows which one the control holds at each
            // stage.
            Image n = new Bitmap(2, 2), en = new Bitmap(2, 2), d = new Bitmap(2, 2);
            var x = new Exp { Size = new Size(159, 24), NormalImage = n, EnterImage = en, DowningImage = d };
            Assert.Same(n, x.Image);
            int changed = 0;
            x.ExpandedChanged += (s, e) => changed++;
            x.Do("enter");
            Assert.Same(en, x.Image);
            x.Do("down");
            Assert.Same(d, x.Image);
            // The click expands the control; after the release with the pointer still inside, the
            // enter image shows again, not the normal one.
            x.Do("click");
            x.Do("up");
            Assert.Same(en, x.Image);
            Assert.True(x.Expanded);
            x.Do("click"); // already expanded: no change
            // Only the first click counted.
            Assert.Equal(1, changed);
            x.Expanded = false; // frmMain collapses the others through the setter
            // The setter raises ExpandedChanged just as a click does.
            Assert.Equal(2, changed);
            x.Do("leave");
            Assert.Same(n, x.Image);
        }

        [Fact]
        public void EveryResourceTheCodeAsksForLoadsWithItsType()
        {
            string src = TestEnv.Root();
            Assembly asm = typeof(res).Assembly;
            foreach (string file in new[] { "frmMain.cs", "frmSearch.Designer.cs", "frmDownloader.cs" })
            {
                // The base name is GMusicBox plus the file name up to its first dot, so
                // frmSearch.Designer.cs reads GMusicBox.frmSearch.
                var rm = new ResourceManager("GMusicBox." + file.Split('.')[0], asm);
                string code = File.ReadAllText(Path.Combine(src, "src", file));
                // Matches casts written as ((Type)(resources.GetObject("name"))): group 1 is the
                // type's full name, group 2 the resource name.
                foreach (Match m in Regex.Matches(code, @"\(\(([\w.]+)\)\(resources\.GetObject\(""([^""]+)""\)\)\)"))
                {
                    // The type is looked up first in the assembly that holds Image
                    // (System.Drawing), then in the one that holds Form.
                    Type type = typeof(Image).Assembly.GetType(m.Groups[1].Value) ?? typeof(Form).Assembly.GetType(m.Groups[1].Value);
                    object o = rm.GetObject(m.Groups[2].Value);
                    Assert.True(type.IsInstanceOfType(o), file + ": " + m.Groups[2].Value);
                    // An image list stream must unpack to exactly two images.
                    if (o is ImageListStreamer)
                        Assert.Equal(2, new ImageList { ImageStream = (ImageListStreamer)o }.Images.Count);
                }
            }
            // Every non-public static Bitmap property of res has to return an image, so a resource
            // it names that will not load fails here.
            foreach (PropertyInfo p in typeof(res).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                if (p.PropertyType == typeof(Bitmap)) Assert.NotNull(p.GetValue(null));
            Assert.NotEmpty(res.Version);
        }
    }
}
