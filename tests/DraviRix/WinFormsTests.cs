/*
 * Feeds captured bus data into the WinForms user controls on the desktop's display and reads back
 * what they show. The first test captures a query and its answer through a DaliBuster2's frame and
 * bit scopes, then hands the frames and edges to the frame-scope viewer and two list controls. The
 * second test scans a bus into the commissioning canvas, saves the layout to a file and recalls it
 * into a new canvas. Controls are built and driven inside Desktop.Run, and private members are
 * reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DraviRix;
using DraviRix.Dali;
using DraviRix.DaliBuster2;
using DraviRix.DaliBuster2Driver;
using DraviRix.UI_Elements.UserControls;
using Stubs.DaliAdapters;
using Stubs.SerialLine;
using Xunit;
using ZedGraph;

namespace Tests.DraviRix
{
    /// <summary>
    /// The WinForms controls on real data, on the desktop.
    /// </summary>
    public class WinFormsTests
    {
        /// <summary>
        /// Searches depth first, a parent before its children, so the first match in control order
        /// wins; it returns null when nothing below the parent matches.
        /// </summary>
        private static T Find<T>(Control parent, Func<T, bool> which = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T && (which == null || which((T)child)))
                    return (T)child;
                T found = Find<T>(child, which);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void TheFrameScopeViewerAndItsListsShowACapturedQueryAndItsAnswer()
        {
            var buster = new DaliBuster2(131);
            Assert.True(buster.Start());
            buster.FrameScope.Start();
            buster.BitScope.Start();
            // The handles select which records GetObjects returns to this reader.
            int frameHandle = buster.FrameScope.Attach(), edgeHandle = buster.BitScope.Attach();
            // Sends one query to SHORT_1, whose answer becomes the second frame.
            DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_1).Read(buster.Dali);
            var frames = new List<DaliFrame>();
            var edges = new List<DaliBuster2Edge>();
            // Polls up to 100 times, 20 ms apart, until both the query and its answer are
            // captured.
            for (int i = 0; i < 100 && frames.Count < 2; i++, Thread.Sleep(20))
                frames.AddRange(buster.FrameScope.GetObjects(frameHandle));
            // Extra time for the bit scope's last edges, which are read only once.
            Thread.Sleep(100);
            edges.AddRange(buster.BitScope.GetObjects(edgeHandle));
            buster.FrameScope.Stop();
            buster.BitScope.Stop();

            string[] listed = null, graphed = null;
            int edgesListed = 0;
            Desktop.Run(() =>
            {
                var form = new Form { Size = new Size(1000, 700) };
                var viewer = new UCFramescopeViewer { Dock = DockStyle.Fill };
                var objects = new UCListviewObjects { Dock = DockStyle.Bottom };
                var edgeList = new UCListviewEdges { Dock = DockStyle.Right };
                form.Controls.AddRange(new Control[] { viewer, objects, edgeList });
                // Made, not shown: the desktop's operator closes the forms it sees.
                    form.CreateControl();
                // The offline decoder is switched on before any data arrives, so the viewer
                // decodes the edges as well as showing the frames.
                Find<CheckBox>(viewer, c => c.Name == "checkBoxOfflineDecoderEnabled").Checked = true;
                foreach (IDaliFramescopeObserver observer in new IDaliFramescopeObserver[] { viewer, objects })
                    observer.Notify(frames.ToArray());
                viewer.Notify(edges.ToArray());
                edgeList.Notify(edges.ToArray());
                // Processes pending window messages so the controls finish updating before they
                // are read.
                Application.DoEvents();
                listed = objects.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                edgesListed = edgeList.Items.Count;
                // The viewer's graph lives in the private field zg, and its text objects are the
                // labels drawn for frames and decoded bytes.
                graphed = ((ZedGraphControl)typeof(UCFramescopeViewer).GetField("zg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(viewer)).GraphPane.GraphObjList.OfType<TextObj>().Select(t => t.Text).ToArray();
                form.Close();
            });

            Assert.Equal(2, listed.Length);
            Assert.EndsWith("QUERY_ACTUAL_LEVEL (0x03, 0xa0)", listed[0]);
            // The list entry is passed as the assertion message so it shows when the check fails.
            Assert.True(listed[1].EndsWith("Answer: 254"), listed[1]);
            Assert.Equal(edges.Count, edgesListed);
            // The frames as captured, and the forward frame as the offline decoder decodes its edges
            // with the settings shown (the answer's frame ends only with more time on the bus).
            Assert.Contains(graphed, t => t.EndsWith(" : QUERY_ACTUAL_LEVEL (0x03 0xa0 )"));
            Assert.Subset(new HashSet<string>(graphed), new HashSet<string> { "0x03(3)", "0xA0(160)" });
        }

        [Fact]
        public void TheCommissioningCanvasRecallsTheLayoutItSaved()
        {
            string layout = Path.GetFullPath("commissioning-layout.xml");
            // Gear sit at SHORT_1 and SHORT_2, and SHORT_2 is then added to group 3, so the scan
            // finds a group.
            using (new DaliAdapterBus(new[] { "DALI_BM::COM53" }, new[] { "1", "2" }))
            {
                DaliFunctional func = DaliAdapterTests.Open("DALI_BM::COM53");
                func.Command(DaliUtils.SetAddress(new Dali_ADD_TO_GROUP_3(), (byte)DaliAddress.SHORT_2));
                string[] saved = null, recalled = null;
                Desktop.Run(() =>
                {
                    var form = new Form { Size = new Size(1000, 700) };
                    var canvas = new UCCommissioning { Dock = DockStyle.Fill };
                    form.Controls.Add(canvas);
                    // Made, not shown: the desktop's operator closes the forms it sees.
                form.CreateControl();
                    IDaliAdaptor adaptor = canvas.AddAdaptor(DaliFunctional.Dali);
                    // Clicked as the user would; a button on a form not shown takes no PerformClick.
                    typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Button>((Control)adaptor, b => b.Text == "Scan"), new object[] { EventArgs.Empty });
                    canvas.Organize();
                    saved = Layout(canvas);
                    // Save and RecallFrom are private, so they are invoked by reflection with the
                    // layout file's full path.
                    typeof(UCCommissioning).GetMethod("Save", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canvas, new object[] { layout });
                    // The first canvas is shut down and replaced before recalling, so the recalled
                    // layout comes only from the file.
                    canvas.Shutdown();

                    var again = new UCCommissioning { Dock = DockStyle.Fill };
                    form.Controls.Remove(canvas);
                    form.Controls.Add(again);
                    typeof(UCCommissioning).GetMethod("RecallFrom", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(again, new object[] { layout });
                    recalled = Layout(again);
                    again.Shutdown();
                    form.Close();
                });

                // The part before @ is the tile name, and sorted, the tiles are the adaptor,
                // GROUP_3 and both ballasts.
                Assert.Equal(new[] { "DALI_BM::COM53", "GROUP_3", "SHORT_1", "SHORT_2" }, saved.Select(d => d.Split('@')[0]).OrderBy(d => d));
                // The recalled tiles match the saved ones in name, position and group members,
                // whatever their order.
                Assert.Equal(saved.OrderBy(d => d), recalled.OrderBy(d => d));
            }
        }

        /// <summary>Each device tile: its name, where it is, and for a group its ballasts.</summary>
        private static string[] Layout(UCCommissioning canvas)
        {
            // Joins the name, @ and the position, and for a group adds a space and its ballasts'
            // addresses separated by commas.
            return canvas.Devices.Select(d => d.Name + "@" + d.Position + (d is IDaliGroup ? " " + string.Join(",", ((IDaliGroup)d).Ballasts.Select(b => b.Address)) : "")).ToArray();
        }
    }
}
