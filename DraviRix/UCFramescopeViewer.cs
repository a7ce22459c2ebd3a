/*
 * Draws data captured from a DALI bus on a ZedGraph pane. Frames become text labels with start and
 * stop marks, edges become a square-wave curve, and markers become vertical labels; an offline
 * decoder can add its own byte labels. Data arrives through the Notify overloads. Each one caches
 * the raw array, applies any filter and redraws. Frames must be notified before edges, because
 * edges are kept only where they fall inside a shown frame. Selection calls move the visible X
 * range unless the viewport is locked, and they place a highlight label. The context menu adds
 * markers, A/B measuring bars, injector-script export to the clipboard, and redraw. The X axis is
 * in microseconds; the measurement labels divide by 1000 to show milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using ZedGraph;

using DraviRix.Dali;
using DraviRix.DaliBuster2Driver;
using DraviRix.DaliDecoderWrapper;
using DraviRix.UI_Elements.Forms;
using DraviRix.Utilities;

namespace DraviRix
{
    namespace UI_Elements.UserControls
    {
        /// <summary>
        /// This control has capabilities to view DALI & ADC data captured by the DaliBuster device
        /// </summary>
        public partial class UCFramescopeViewer : UserControl, IDaliFramescopeObserver, IDaliBitscopeObserver, IMarkerObserver, IDaliLogObserver
        {
            /// <summary>
            /// Y values are in axis units and the Y axis is hidden, so they only place text
            /// relative to the curve levels 1.0 and 3.9. Offline decoder byte labels sit 0.2 below
            /// this value, at 0.6. Its start, stop and error marks sit 0.1 above it, at 0.9.
            /// </summary>
            private const Double OfflineDecoderTxtPosition = 0.8;

            /// <summary>
            /// Frame start and stop marks sit at 4.1, just above the high curve level of 3.9. Frame
            /// text sits above them at 4.4. Markers and selection labels sit at 0.8, below the low
            /// level of 1.0.
            /// </summary>
            private const Double StartStopVerticalPosition = 4.1;
            private const Double FrameObjVerticalPosition = 4.4;
            private const Double MarkerVerticalPosition = 0.8;
            private const Double LastSnifferTextVerticalPosition = 0.8;

            /// <summary>
            /// Edge timing labels go at 2.5. When the Alt option is checked they alternate between
            /// 2.5 and 2.3, so that neighbouring labels on short bits do not overlap.
            /// </summary>
            private const Double EdgeTimingTextVerticalPositionHigh = 2.5;
            private const Double EdgeTimingTextVerticalPositionLow = 2.3;
            /// <summary>
            /// Frame gap labels sit at 2.0, between the two curve levels.
            /// </summary>
            private const Double FrameTimingTextVerticalPosition = 2.0;

            // Graph properties
            private Color GraphBgColor          =   System.Drawing.Color.LightGoldenrodYellow;
            /// <summary>
            /// Selection labels and bars fill with a 45 degree gradient from their own background
            /// colour to GraphBgColor, so they blend into the chart fill.
            /// </summary>
            private Color SelectedFrameFgColor  =   Color.Red;
            private Color SelectedFrameBgColor  =   System.Drawing.Color.LightGoldenrodYellow;
            private Color SelectedEdgeFgColor    =   Color.Red;
            private Color SelectedEdgeBgColor    =   System.Drawing.Color.LightGoldenrodYellow;
            private Color BitscopeCurveFgColor  =   Color.Red;
            private Color BitscopeErrorFgColor  =   Color.Red;
            private Color OfflineDecoderErrorFgColor = Color.Red;
            private Color BarFgColor            =   Color.Blue;
            private Color BarBgColor            =   System.Drawing.Color.LightGoldenrodYellow;

            /// <summary>
            /// The Y values the bitscope curve uses for a low edge (1.0) and a high edge (3.9).
            /// </summary>
            private const double GraphLowLevel = 1.0; 
            private const double GraphHighLevel = 3.9;
            /// <summary>
            /// pointsBitscope is handed to AddCurve in CreateGraph. ClearEdges empties both the
            /// curve and this list before each new edge set is drawn.
            /// </summary>
            private PointPairList pointsBitscope            =   new PointPairList();
            private PointPairList pointsAdc                 =   new PointPairList();
            /// <summary>
            /// These are the working levels for the edge handler. ClearEdges resets them to the
            /// constants.
            /// </summary>
            private double lowLevel                         =   GraphLowLevel;
            private double highLevel                        =   GraphHighLevel;

            /// <summary>
            /// Holds the Y of the last plotted point, so the edge handler can draw a vertical step
            /// when the level changes. It starts high, so a first falling edge draws a drop from
            /// 3.9.
            /// </summary>
            private double previousLevel                    =   GraphHighLevel;
            /// <summary>
            /// The only curve on the pane. It is created once in CreateGraph and reused for every
            /// edge notification.
            /// </summary>
            private LineItem lineBitscope;

            /// <summary>
            /// Graph coordinates of the last mouse move inside the chart area. Markers, bars and
            /// the C-A and C-B measurements all use its X.
            /// </summary>
            private PointD lastMousePos             =   new PointD();
            /// <summary>
            /// X of the last press inside the chart. MouseUp sets it back to 0, and MouseMove
            /// treats 0 as "no press", so a press at exactly X = 0 shows no delta.
            /// lastMouseXPosValid is set on the first press in the chart and is not cleared in this
            /// class.
            /// </summary>
            private double lastMouseDownXPos        =   0.0;
            private bool lastMouseXPosValid         =   false;

            // Text objects
            private TextObj SelectedFrameTxtObj     =   null;
            /// <summary>
            /// Highlight labels for the current selection. Each selection removes its old label
            /// before adding a new one, so only one of each kind is on the pane at a time.
            /// </summary>
            private TextObj SelectedEdgeTxtObj      =   null;
            private TextObj SelectedLogEventTxtObj  =   null;
            /// <summary>
            /// A null bar object means that bar is not placed. The X fields keep the last placed
            /// position, and OnRedrawClicked uses them to rebuild the bars after the object list is
            /// cleared.
            /// </summary>
            private TextObj A_Bar                   =   null;
            private double A_Bar_X_pos              =   0.0;
            private TextObj B_Bar                   =   null;
            private double B_Bar_X_pos              =   0.0;

            /// <summary>
            /// The screen point where the context menu was opened. It is stored by
            /// ZedGraphContextMenuBuilder.
            /// </summary>
            private Point ZedGraphMousePosMenu      =   new Point(-1, -1);

            //
            // Decoding
            //
            private uint offline_decoder_id = UInt32.MaxValue;
            /// <summary>
            /// UInt32.MaxValue marks "no decoder started yet". new_offline_decoder_id is filled by
            /// StartNewDecoder through its ref parameter and is then compared with the current id.
            /// </summary>
            private uint new_offline_decoder_id = UInt32.MaxValue;

            // Filtered data objects
            // Valid same as filtered!
            private DaliFrame[]         frames;
            /// <summary>
            /// The arrays currently drawn, after filtering. Navigation buttons, double-click
            /// selection and script export all read these.
            /// </summary>
            private DaliBuster2Edge[]   edges;
            private Marker[]            markers;

            /// <summary>
            /// The unfiltered arrays last received. OnRedrawClicked replays them through Notify so
            /// a changed filter or checkbox takes effect.
            /// </summary>
            private DaliFrame[]         original_frames;
            private DaliBuster2Edge[]   original_edges;
            private Marker[]            original_markers;

            /// <summary>
            /// 
            /// </summary>
            public UCFramescopeViewer()
            {
                // InitializeComponent must run first, because it creates zg and the other child
                // controls that CreateGraph and HandleTabControl use.
                this.InitializeComponent();
                this.CreateGraph(zg);
                // The tab strip stays hidden until the offline decoder or frame filter checkbox is
                // ticked; HandleTabControl updates it.
                newTabControl1.HideTabs = true;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="zgc"></param>
            private void CreateGraph(ZedGraphControl zgc)
            {
                // ZedGraph calls this builder every time the context menu opens, so the custom
                // items are added after its default items on each opening.
                zgc.ContextMenuBuilder +=  new ZedGraphControl.ContextMenuBuilderEventHandler(this.ZedGraphContextMenuBuilder);

                GraphPane myPane = zgc.GraphPane;

                // Show nothing
                myPane.YAxis.IsVisible  =   false;
                // The Y axis carries no meaning, because levels are fixed drawing positions, so it
                // and its title are hidden.
                myPane.Title.IsVisible  =   false;
                myPane.Legend.IsVisible =   false;
                myPane.XAxis.Title.IsVisible    =   false;
                myPane.YAxis.Title.IsVisible    =   false;

                // Legend 
                myPane.Legend.IsVisible = true;
                // The legend was hidden above and is switched back on here. It floats at pane
                // fraction (0.94, 0.82), anchored at its top-right corner, with entries stacked
                // vertically.
                myPane.Legend.Position  =   LegendPos.Float;
                myPane.Legend.Location = new Location(0.94, 0.82,
                                            CoordType.PaneFraction, AlignH.Right, AlignV.Top);
                myPane.Legend.FontSpec.Size = 10.0F;
                myPane.Legend.IsHStack  =   false;
                myPane.Legend.Gap   =   1.5F;
                myPane.Legend.Border = new Border(true, Color.BurlyWood, 1.0F);
                myPane.Legend.Fill = new Fill(Color.White, Color.BurlyWood, 45.0F);

                myPane.XAxis.MajorGrid.IsZeroLine       =   false;
                myPane.YAxis.MajorGrid.IsZeroLine       =   false;
                myPane.XAxis.Scale.FontSpec.Size        =   10.0F;
                // Mag = 0 stops ZedGraph from scaling tick labels by a power of ten, so the X
                // labels show raw microsecond values.
                myPane.XAxis.Scale.Mag                  =   0;

                // The curve is bound to pointsBitscope. Points added through lineBitscope.AddPoint
                // appear without rebinding.
                lineBitscope = myPane.AddCurve("Bitscope [usec]", pointsBitscope, BitscopeCurveFgColor, SymbolType.None);

                myPane.Chart.Fill = new Fill(Color.White, GraphBgColor, 45.0F);

                // The scroll bar range follows the data extent after each AxisChange.
                zgc.IsAutoScrollRange = true;
                // AxisChange recomputes the scales and Invalidate repaints. Every handler that
                // changes curves or graph objects ends with this pair.
                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary>
            /// Records the menu position, then appends this control's items to ZedGraph's menu.
            /// Each item's Click handler works from lastMousePos or the stored arrays, not from the
            /// menu point.
            /// </summary>
            private void ZedGraphContextMenuBuilder(ZedGraphControl control, ContextMenuStrip menuStrip, Point mousePt,
                ZedGraphControl.ContextMenuObjectState objState)
            {
                ZedGraphMousePosMenu = mousePt;

                ToolStripSeparator sep2 = new ToolStripSeparator();
                menuStrip.Items.Add(sep2);

                // The marker is placed at the X of the last mouse move over the chart, which is
                // where the pointer was when the menu opened.
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Name = "Add marker";
                menuItem.Text = "Add marker";
                menuItem.Click += new EventHandler(this.OnAddMarkerClicked);
                menuStrip.Items.Add(menuItem);

                ToolStripSeparator sep3 = new ToolStripSeparator();
                menuStrip.Items.Add(sep3);

                // Bars A and B are vertical reference lines. UpdateBarMeasurement shows the
                // distance between them, or between one bar and the cursor.
                menuItem = new ToolStripMenuItem();
                menuItem.Name = "Place A bar";
                menuItem.Text = "Place A bar";
                menuItem.Click += new EventHandler(this.OnABarClicked);
                menuStrip.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem();
                menuItem.Name = "Place B bar";
                menuItem.Text = "Place B bar";
                menuItem.Click += new EventHandler(this.OnBBarClicked);
                menuStrip.Items.Add(menuItem);
                menuStrip.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem();
                menuItem.Name = "Goto A bar";
                menuItem.Text = "Goto A bar";
                menuItem.Click += new EventHandler(this.OnGotoABarClicked);
                menuStrip.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem();
                menuItem.Name = "Goto B bar";
                menuItem.Text = "Goto B bar";
                menuItem.Click += new EventHandler(this.OnGotoBBarClicked);
                menuStrip.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem();
                menuItem.Name = "Remove bars";
                menuItem.Text = "Remove bars";
                menuItem.Click += new EventHandler(this.OnRemoveBarsClicked);
                menuStrip.Items.Add(menuItem);

                ToolStripSeparator sep4 = new ToolStripSeparator();
                menuStrip.Items.Add(sep4);

                // The three injector entries copy script text built from the shown frames or edges
                // to the clipboard.
                menuItem = new ToolStripMenuItem();
                menuItem.Name = "View to Injector (data level)";
                menuItem.Text = "View to Injector (data level)";
                menuItem.Click += new EventHandler(this.OnViewToInjectorScript);
                menuStrip.Items.Add(menuItem);
                menuStrip.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem();
                menuItem.Name = "View to Injector (bit level)";
                menuItem.Text = "View to Injector (bit level)";
                menuItem.Click += new EventHandler(this.OnViewToFreestyleInjectorScript);
                menuStrip.Items.Add(menuItem);
                menuStrip.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem();
                menuItem.Name = "View to Injector (bit level, start at 0)";
                menuItem.Text = "View to Injector (bit level, start at 0)";
                menuItem.Click += new EventHandler(this.OnViewToFreestyleInjectorScriptStartAtZero);
                menuStrip.Items.Add(menuItem);

                ToolStripSeparator sep5 = new ToolStripSeparator();
                menuStrip.Items.Add(sep5);

                // Redraw replays the cached unfiltered arrays through the Notify overloads.
                menuItem = new ToolStripMenuItem();
                menuItem.Name = "Redraw";
                menuItem.Text = "Redraw";
                menuItem.Click += new EventHandler(this.OnRedrawClicked);
                menuStrip.Items.Add(menuItem);
            }

            /// <summary>
            /// Asks for marker text and builds a Marker at the cursor X. Convert.ToUInt64 rounds X
            /// to the nearest integer, and an X below zero makes it throw an OverflowException.
            /// Nothing is drawn here; marker labels are drawn in Notify(Marker[]).
            /// </summary>
            private void OnAddMarkerClicked(Object sender, EventArgs e)
            {
                string text = "";
                if (UserInput.InputBox("Add marker", "Enter Text", ref text) == DialogResult.OK)
                {
                    Marker m = new Marker(Convert.ToUInt64(lastMousePos.X), text, 0);
                    if( (ViewPortController != null)  )
                    {
                        // With no controller set, the entered marker is dropped.
                        ViewPortController.AddMarker( m );
                        ViewPortController.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Draws one frame. The label is "Id : bytes" at the frame start, with "&lt;" at the
            /// start and "&gt;" at Timestamp + FrameLength, both at Y 4.1. An error name is drawn
            /// in red at Timestamp + ErrorTime. For example, bytes 0xFF, 0x05 give "0xff 0x05 ". An
            /// error-free 2 or 3 byte frame that DaliUtils can convert becomes "&lt;decoded
            /// text&gt; (0xff 0x05 )".
            /// </summary>
            private void DataHandler(DaliFrame frame)
            {
                PointPair bitscopePoint = new PointPair();
                bitscopePoint.X             =   frame.Timestamp;

                // Data to text
                string frame_data_as_string = "";
                // The loop is bounded by NumberOfBytes, and each index is also checked against
                // Data.Length, so a count larger than the buffer prints only the bytes that exist.
                for (int i = 0; i < frame.NumberOfBytes; i++)
                {
                    if (i < frame.Data.Length)
                    {
                        frame_data_as_string += string.Format("0x{0:x2} ", frame.Data[i]);
                    }
                }
                // Decoding is tried only for error-free frames of exactly 2 or 3 bytes. Any other
                // frame keeps the plain hex text.
                if (frame.NumberOfBytes == 2 && frame.ErrorCode == 0)
                {
                    IDaliObject dali_object;
                    if ((dali_object = DaliUtils.Convert(frame.Data0, frame.Data1)) != null)
                    {
                        frame_data_as_string = string.Format("{0} ({1})", DaliUtils.ToString(dali_object), frame_data_as_string);
                    }
                }
                else if (frame.NumberOfBytes == 3 && frame.ErrorCode == 0)
                {
                    IDaliObject dali_object;
                    if ((dali_object = DaliUtils.Convert(frame.Data0, frame.Data1, frame.Data2)) != null)
                    {
                        frame_data_as_string = string.Format("{0} ({1})", DaliUtils.ToString(dali_object), frame_data_as_string);
                    }
                }

                // Text object
                TextObj frame_text = new TextObj(frame.Id.ToString() + " : " + frame_data_as_string, bitscopePoint.X, FrameObjVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                // A_InFront keeps the frame text above the curve and grid.
                frame_text.ZOrder = ZOrder.A_InFront;
                zg.GraphPane.GraphObjList.Add(frame_text);

                frame_text = new TextObj("< ", bitscopePoint.X, StartStopVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                zg.GraphPane.GraphObjList.Add(frame_text);

                // Right alignment puts the right edge of ">" exactly at the frame end.
                frame_text = new TextObj(">", bitscopePoint.X + frame.FrameLength, StartStopVerticalPosition, CoordType.AxisXYScale, AlignH.Right, AlignV.Center);
                zg.GraphPane.GraphObjList.Add(frame_text);

                if (frame.ErrorCode != 0)
                {
                    // The numeric ErrorCode is cast to the FrameErrors enum. ToString gives the
                    // member name, or the number itself when no member has that value.
                    FrameErrors error = (FrameErrors)frame.ErrorCode;
                    string txt = error.ToString();
                    frame_text = new TextObj(txt, bitscopePoint.X + (double)frame.ErrorTime, StartStopVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                    frame_text.FontSpec.FontColor = this.BitscopeErrorFgColor;
                    zg.GraphPane.GraphObjList.Add(frame_text);
                }
            }

            /// <summary> 
            /// </summary> 
            /// <param name="marker"></param> 
            private void DataHandler(Marker marker)
            {
                // Draws the marker text rotated 270 degrees at its timestamp, at Y 0.9
                // (MarkerVerticalPosition + 0.1), in white on cadet blue.
                GraphPane myPane = zg.GraphPane;

                PointPair bitscopePoint = new PointPair();
                bitscopePoint.X = marker.Timestamp;
                bitscopePoint.Y = MarkerVerticalPosition;

                TextObj txt = new TextObj(marker.Text, bitscopePoint.X, bitscopePoint.Y + 0.1d, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                txt.ZOrder = ZOrder.A_InFront;
                txt.FontSpec.Angle = 270.0F;
                txt.FontSpec.Fill.Color = Color.CadetBlue;
                txt.FontSpec.FontColor = Color.White;
                myPane.GraphObjList.Add(txt);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="edge"></param>
            private void DataHandler(DaliBuster2Edge edge)
            {
                // Builds the square wave. Edge == 1 plots the high level and anything else plots
                // the low level. When the level changes, a point at the same timestamp with the
                // old level is added first, so the line steps vertically. For example, with the
                // previous level high, a falling edge at 1000 adds (1000, 3.9) then (1000, 1.0). A
                // second edge in the same direction adds only one point.
                double level;
                if (edge.Edge == 1)
                {
                    level = this.highLevel;
                }
                else
                {
                    level = this.lowLevel;
                }
                if (level != previousLevel)
                {
                    lineBitscope.AddPoint((double)edge.Timestamp, previousLevel);
                }
                lineBitscope.AddPoint((double)edge.Timestamp, level);
                previousLevel = level;

                // Update offline decoder
                if (checkBoxOfflineDecoderEnabled.Checked)
                {
                    // Edges reach the offline decoder only while its checkbox is ticked. Decoded
                    // frames and errors come back through the two callbacks registered in
                    // Notify(DaliBuster2Edge[]).
                    DaliDecoderHandler.Instance.Edge(offline_decoder_id, edge.Edge == 1, (ulong)edge.Timestamp);
                }
            }

            /// <summary>
            /// Draws one decoded frame. Each byte is labelled at its own start time at Y 0.6 in hex
            /// and decimal; for example, data 37 gives "0x25(37)". A byte with fewer than 8 bits
            /// also shows the count, as in "0x25(37)(5 bits)". The frame start and end get "&lt;"
            /// and "&gt;" at Y 0.9.
            /// </summary>
            private void OfflineDecoderDataHandler(DaliDecoderHandler.Frame frame)
            {
                TextObj frame_text;

                // Loop on all bytes
                foreach (DaliDecoderHandler.DataByte b in frame.data)
                {
                    // Text
                    string txt = String.Format("0x{0:X2}({0})", b.data);
                    if (b.numberOfBits != 8)
                    {
                        txt += String.Format("({0} bits)", b.numberOfBits);
                    }
                    frame_text = new TextObj(txt, (double)b.StartTimeStamp, OfflineDecoderTxtPosition - 0.2, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                    // F_BehindGrid draws these labels under the grid, behind the capture's own
                    // frame text, which is in front.
                    frame_text.ZOrder = ZOrder.F_BehindGrid;
                    zg.GraphPane.GraphObjList.Add(frame_text);
                }

                // Start
                frame_text = new TextObj("<", (double)frame.StartTimeStamp, OfflineDecoderTxtPosition + 0.1, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                // Fill, border and shadow are turned off so the marks show as bare characters over
                // the curve.
                frame_text.FontSpec.Fill.IsVisible = false;
                frame_text.FontSpec.Border.IsVisible = false;
                frame_text.FontSpec.IsDropShadow = false;
                zg.GraphPane.GraphObjList.Add(frame_text);

                // Stop
                frame_text = new TextObj(">", (double)frame.EndTimeStamp, OfflineDecoderTxtPosition + 0.1, CoordType.AxisXYScale, AlignH.Right, AlignV.Center);
                frame_text.FontSpec.Fill.IsVisible = false;
                frame_text.FontSpec.Border.IsVisible = false;
                frame_text.FontSpec.IsDropShadow = false;
                zg.GraphPane.GraphObjList.Add(frame_text);
            }

            /// <summary>
            /// Called by the decoder with an error text and a timestamp. The text is drawn in red
            /// at Y 0.9, the same line as the decoder's start and stop marks.
            /// </summary>
            private void OfflineDecoderErrorHandler(String ErrorCode, UInt64 timestamp)
            {
                // Text
                TextObj frame_text = new TextObj(ErrorCode, (double)timestamp, OfflineDecoderTxtPosition + 0.1, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                frame_text.FontSpec.Fill.IsVisible = false;
                frame_text.FontSpec.Border.IsVisible = false;
                frame_text.FontSpec.IsDropShadow = false;
                frame_text.FontSpec.FontColor = this.OfflineDecoderErrorFgColor;
                zg.GraphPane.GraphObjList.Add(frame_text);

                frame_text.FontSpec.Fill.IsVisible = false;
                frame_text.FontSpec.Border.IsVisible = false;
                frame_text.FontSpec.IsDropShadow = false;
                zg.GraphPane.GraphObjList.Add(frame_text);
            }

            /// <summary>
            /// Stops the decoder with the stored id. It runs before each new decoder is started and
            /// when the control is closed.
            /// </summary>
            private void DisableOfflineDecoder()
            {
                DaliDecoderHandler.Instance.StopDecoder(offline_decoder_id);
            }

            // IDaliFramescopeObserver

            /// <summary>
            /// 
            /// </summary>
            /// <param name="frames"></param>
            public void Notify(DaliFrame[] frames)
            {
                // Cache items
                this.original_frames = frames;

                // Clear the graph
                this.ClearFrames();

                // ClearFrames has just emptied the whole graph object list: markers, bars,
                // selection labels, decoder text and timing labels. The edge curve is a curve, not
                // a graph object, so it survives. The filtered result replaces this.frames, which
                // the next edge notification filters against.
                if (this.checkBoxFrameFilter.Checked)
                {
                    this.frames = ucFrameFilter1.Filter.Check(frames);
                }
                else
                {
                    this.frames = frames;
                }

                // View the frames
                foreach (DaliFrame f in this.frames)
                {
                    // Frames are drawn in array order. Only the text objects are added here; the
                    // repaint happens at the end of the method.
                    this.DataHandler(f);
                }

                // Gaps are measured between consecutive shown frames, so with the filter on they
                // span the frames that were filtered out.
                if (checkBoxFrameTiming.Checked)
                {
                    ShowFrameTiming(this.frames);
                }

                // Update the graph
                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary>
            /// 
            /// </summary>
            public void SelectFrame(DaliFrame SelectedFrame)
            {
                // Public entry for a frame selection; it forwards to SelectFrameEvent.
                this.SelectFrameEvent(SelectedFrame);
            }

            // IDaliBitscopeObserver

            /// <summary>
            /// 
            /// </summary>
            /// <param name="edges"></param>
            public void Notify(DaliBuster2Edge[] edges)
            {
                // Cache items
                this.original_edges = edges;

                // Apply bitscope filter
                List<DaliBuster2Edge> filtered_edges = new List<DaliBuster2Edge>();
                // An edge is kept if it falls in [Timestamp, Timestamp + FrameLength] of a shown
                // frame, ends included. For example, a frame at 1000 of length 500 keeps edges
                // 1000 to 1500. If no frames have been received, every edge is dropped. An edge
                // inside two overlapping frame windows is added once for each frame. The cost
                // grows with edges times frames.
                if (this.frames != null)
                {
                    foreach (DaliBuster2Edge e in edges)
                    {
                        foreach (DaliFrame f in this.frames)
                        {
                            if (e.Timestamp >= f.Timestamp && e.Timestamp <= f.Timestamp + f.FrameLength)
                            {
                                filtered_edges.Add(e);
                            }
                        }

                    }
                }
                // ClearEdges resets the levels and empties the curve before the new array is
                // plotted.
                ClearEdges();
                this.edges = filtered_edges.ToArray();

                // Restart offline decoder
                DisableOfflineDecoder();
                // StartNewDecoder writes the new id into new_offline_decoder_id. If the id is
                // new, the settings control is pointed at it and first reads that decoder's
                // parameters. In every case, the settings shown are then written back to the
                // running decoder.
                if (DaliDecoderHandler.Instance.StartNewDecoder(ref new_offline_decoder_id, 10, new DaliDecoderHandler.DataHandler(this.OfflineDecoderDataHandler), new DaliDecoderHandler.ErrorHandler(this.OfflineDecoderErrorHandler)))
                {
                    if (offline_decoder_id != new_offline_decoder_id)
                    {
                        ucDecoderParams1.DecoderId = new_offline_decoder_id;
                        ucDecoderParams1.TickInterval = 10;
                        ucDecoderParams1.GetDaliDecoderParams();
                    }
                    // From here the stored id is the running decoder's, so the next
                    // DisableOfflineDecoder stops this one. If StartNewDecoder returns false, the
                    // old id stays.
                    offline_decoder_id = new_offline_decoder_id;
                    ucDecoderParams1.SetDaliDecoderParams();
                }

                // View the edges
                foreach (DaliBuster2Edge e in this.edges)
                {
                    // Edges are plotted and fed to the decoder in array order. The step logic
                    // compares each edge only with the previous one.
                    this.DataHandler(e);
                }

                // Bit timing labels use the filtered edges. They are added to the object list
                // after the curve is rebuilt.
                if (checkBoxBitTiming.Checked)
                {
                    ShowBitTiming(this.edges);
                }

                // Update the graph
                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary> 
            /// </summary> 
            /// <param name="selectedEdge"></param>
            public void SelectEdge(DaliBuster2Edge selectedEdge)
            {
                // Public entry for an edge selection; it forwards to SelectEdgeEvent.
                this.SelectEdgeEvent(selectedEdge);
            }

            // IMarkerObserver 

            /// <summary>
            /// Notification that we have received a set of Markers
            /// </summary>
            /// <param name="markers"></param>
            public void Notify(Marker[] markers)
            {
                // Cache items
                this.original_markers = markers;

                // Control viewing
                this.markers = markers;

                // View the markers
                foreach (Marker m in markers)
                {
                    // Marker labels are added without clearing old ones. They are removed only
                    // when ClearFrames empties the object list on the next frame notification.
                    this.DataHandler(m);
                }
                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary> 
            /// </summary> 
            /// <param name="selectedMarker"></param>
            public void SelectMarker(Marker selectedMarker)
            {
                // Public entry for a marker selection; it forwards to SelectMarkerEvent.
                this.SelectMarkerEvent(selectedMarker);
            }

            // IDaliLogObserver

            /// <summary>
            /// Notification that we have received a set of log entries
            /// </summary>
            /// <param name="logs"></param>
            public void Notify(DaliBuster2Log[] logs)
            {
            }

            /// <summary> 
            /// </summary> 
            /// <param name="SelectedLogEntry"></param>
            public void SelectLog(DaliBuster2Log SelectedLogEntry)
            {
                // Public entry for a log entry selection; it forwards to SelectLogEvent.
                this.SelectLogEvent(SelectedLogEntry);
            }

            // Events, Zedgraph

            private bool zg_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
            {
                // Returning true tells ZedGraph the event is handled, so its own panning and
                // zooming are skipped while Alt is held.
                bool altHeld = (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
                if (altHeld)
                {
                    zg.Cursor = Cursors.UpArrow;
                }

                // FindChartRect returns null outside the chart area, so presses on the axes or
                // margins leave the stored X unchanged. ReverseTransform converts pixels to axis
                // values.
                PointF ptDown = new PointF(e.X, e.Y);
                GraphPane pane = sender.MasterPane.FindChartRect(ptDown);
                if (pane != null)
                {
                    double xValue, yValue;
                    pane.ReverseTransform(ptDown, out xValue, out yValue);

                    lastMouseDownXPos = xValue;
                    lastMouseXPosValid = true;
                }

                return altHeld;
            }

            /// <summary>
            /// Tracks the cursor in axis units. The time label is rounded with invariant thousands
            /// separators, so 12345.6 shows "12,346". While a press is held, the delta from the
            /// press X is shown; for example, a press at 1000 and a move to 1450 shows "450". Bar
            /// measurements are refreshed on each move so the cursor-based modes follow the
            /// pointer. Outside the chart both labels are blanked.
            /// </summary>
            private bool zg_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
            {
                bool altHeld = (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
                if (altHeld)
                {
                    zg.Cursor = Cursors.UpArrow;
                }

                PointF ptDown = new PointF(e.X, e.Y);
                GraphPane pane = sender.MasterPane.FindChartRect(ptDown);
                if (pane != null)
                {
                    double xValue, yValue;
                    pane.ReverseTransform(ptDown, out xValue, out yValue);

                    lastMousePos.X = xValue;
                    lastMousePos.Y = yValue;

                    labelTicks.Text = xValue.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
                    UpdateBarMeasurement();

                    if (lastMouseDownXPos != 0)
                    {
                        double diff = xValue - lastMouseDownXPos;
                        labelDelta.Text = diff.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    labelTicks.Text = string.Empty;
                    labelDelta.Text = string.Empty;
                }
                return altHeld;
            }

            /// <summary>
            /// Release ends the delta measurement by resetting the press X to the 0 sentinel and
            /// blanking the delta label.
            /// </summary>
            private bool zg_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
            {
                bool altHeld = (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
                if (altHeld)
                {
                    zg.Cursor = Cursors.UpArrow;
                }
                lastMouseDownXPos = 0;
                labelDelta.Text = string.Empty;
                return altHeld;
            }

            /// <summary>
            /// WinForms raises DoubleClick after the second press, so lastMouseDownXPos holds that
            /// press. Both arrays must exist, even to select only a frame.
            /// </summary>
            private void zg_DoubleClick(object sender, EventArgs e)
            {
                if (lastMouseXPosValid && frames != null && edges != null)
                {
                    // The first frame in array order whose window contains the X is chosen. Edges
                    // match within ±100 units, so X = 5050 matches an edge at 4950 to 5150. Both
                    // selections go through the controller rather than straight to the
                    // Select*Event methods.
                    List<DaliFrame> frame = frames.ToList().FindAll(x => lastMouseDownXPos >= x.Timestamp && lastMouseDownXPos <= x.Timestamp + x.FrameLength);
                    if ((frame.Count > 0) && (ViewPortController != null))
                    {
                        ViewPortController.SelectFrame(frame[0]);
                    }

                    List<DaliBuster2Edge> edge = edges.ToList().FindAll(x => lastMouseDownXPos >= x.Timestamp - 100 && lastMouseDownXPos <= x.Timestamp + 100);
                    if ((edge.Count > 0) && (ViewPortController != null))
                    {
                        ViewPortController.SelectEdge(edge[0]);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="frame"></param>
            private void SelectFrameEvent(DaliFrame frame)
            {
                // Control the viewport
                if (!checkBoxLockViewport.Checked)
                {
                    // The view moves only when the frame start is outside the visible range, and
                    // it keeps its width. With an earlier selection label, the new frame keeps
                    // that label's offset from the left edge. For example, with Min 10000, Max
                    // 20000, the old label at 12000 and a new frame at 50000, the delta is 2000,
                    // so Min becomes 48000 and Max 58000. Without a label, the frame start becomes
                    // the left edge.
                    double start = frame.Timestamp;
                    double stop = frame.Timestamp + frame.FrameLength;
                    double width = zg.GraphPane.XAxis.Scale.Max - zg.GraphPane.XAxis.Scale.Min; 

                    if ((frame.Timestamp < zg.GraphPane.XAxis.Scale.Min) || (frame.Timestamp > zg.GraphPane.XAxis.Scale.Max))
                    {
                        if ((start < zg.GraphPane.XAxis.Scale.Min) || (stop > zg.GraphPane.XAxis.Scale.Max))
                        {
                            if (SelectedFrameTxtObj != null)
                            {
                                double delta = SelectedFrameTxtObj.Location.X - zg.GraphPane.XAxis.Scale.Min;
                                zg.GraphPane.XAxis.Scale.Min = frame.Timestamp - delta;
                            }
                            else
                            {
                                zg.GraphPane.XAxis.Scale.Min = start;
                            }
                            zg.GraphPane.XAxis.Scale.Max = zg.GraphPane.XAxis.Scale.Min + width;
                        }
                    }
                }

                // Rebuild text object
                if (SelectedFrameTxtObj != null)
                {
                    // The old selection label is removed and replaced by a red vertical "< frame
                    // Id" label at the frame start. The Prev and Next buttons read its X as the
                    // current position.
                    zg.GraphPane.GraphObjList.Remove(SelectedFrameTxtObj);
                }
                SelectedFrameTxtObj = new TextObj("< frame " + frame.Id.ToString(), (double)frame.Timestamp, MarkerVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                SelectedFrameTxtObj.FontSpec.Fill = new Fill(SelectedFrameBgColor, GraphBgColor, 45.0F);
                SelectedFrameTxtObj.FontSpec.FontColor = this.SelectedFrameFgColor;
                SelectedFrameTxtObj.FontSpec.IsDropShadow = false;
                SelectedFrameTxtObj.FontSpec.Border.IsVisible = false;
                SelectedFrameTxtObj.FontSpec.Size = 11.0F;
                SelectedFrameTxtObj.ZOrder = ZOrder.A_InFront;
                SelectedFrameTxtObj.FontSpec.Angle = 270.0F;
                zg.GraphPane.GraphObjList.Add(SelectedFrameTxtObj);

                // Update zoom 
                this.zg.AxisChange();
                // The axes are recomputed even when the viewport is locked, because the new label
                // must be painted.
                this.zg.Invalidate();
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="selectedMarker"></param>
            private void SelectMarkerEvent(Marker selectedMarker)
            {
                // Control the viewport
                if (!checkBoxLockViewport.Checked)
                {
                    // An off-screen marker is centred in a window of the same width, with the left
                    // edge clamped at 0. For example, with width 10000, t = 50000 gives 45000 to
                    // 55000, and t = 3000 gives 0 to 10000. No label is drawn for a marker
                    // selection, and nothing repaints while locked.
                    if ((selectedMarker.Timestamp < zg.GraphPane.XAxis.Scale.Min) || (selectedMarker.Timestamp > zg.GraphPane.XAxis.Scale.Max))
                    {
                        double width = zg.GraphPane.XAxis.Scale.Max - zg.GraphPane.XAxis.Scale.Min;

                        zg.GraphPane.XAxis.Scale.Min = Math.Max(0, selectedMarker.Timestamp - (width / 2));
                        zg.GraphPane.XAxis.Scale.Max = zg.GraphPane.XAxis.Scale.Min + width;
                    }

                    // Update zoom 
                    this.zg.AxisChange();
                    this.zg.Invalidate();
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="selectedEdge"></param>
            private void SelectEdgeEvent(DaliBuster2Edge selectedEdge)
            {
                // Control the viewport
                if (!checkBoxLockViewport.Checked)
                {
                    // The view is centred the same way as for markers, clamped at 0, then a red
                    // vertical "< edge" label replaces the previous one.
                    if ((selectedEdge.Timestamp < zg.GraphPane.XAxis.Scale.Min) || (selectedEdge.Timestamp > zg.GraphPane.XAxis.Scale.Max))
                    {
                        double width = zg.GraphPane.XAxis.Scale.Max - zg.GraphPane.XAxis.Scale.Min;

                        zg.GraphPane.XAxis.Scale.Min = Math.Max(0, selectedEdge.Timestamp - (width / 2));
                        zg.GraphPane.XAxis.Scale.Max = zg.GraphPane.XAxis.Scale.Min + width;
                    }
                }

                // Rebuild text object
                if (SelectedEdgeTxtObj != null)
                {
                    zg.GraphPane.GraphObjList.Remove(SelectedEdgeTxtObj);
                }
                SelectedEdgeTxtObj = new TextObj("< edge", (double)selectedEdge.Timestamp, MarkerVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                SelectedEdgeTxtObj.FontSpec.Fill = new Fill(SelectedEdgeBgColor, GraphBgColor, 45.0F);
                SelectedEdgeTxtObj.FontSpec.FontColor = this.SelectedEdgeFgColor;
                SelectedEdgeTxtObj.FontSpec.IsDropShadow = false;
                SelectedEdgeTxtObj.FontSpec.Border.IsVisible = false;
                SelectedEdgeTxtObj.FontSpec.Size = 11.0F;
                SelectedEdgeTxtObj.ZOrder = ZOrder.A_InFront;
                SelectedEdgeTxtObj.FontSpec.Angle = 270.0F;
                zg.GraphPane.GraphObjList.Add(SelectedEdgeTxtObj);

                // Update zoom 
                this.zg.AxisChange();
                this.zg.Invalidate();
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="SelectedLogEntry"></param>
            private void SelectLogEvent(DaliBuster2Log SelectedLogEntry)
            {
                // Control the viewport
                if (!checkBoxLockViewport.Checked)
                {
                    // The view is centred the same way, clamped at 0. The "< Log event" label
                    // keeps the default font styling, unlike the frame and edge labels.
                    if ((SelectedLogEntry.Timestamp < zg.GraphPane.XAxis.Scale.Min) || (SelectedLogEntry.Timestamp > zg.GraphPane.XAxis.Scale.Max))
                    {
                        double width = zg.GraphPane.XAxis.Scale.Max - zg.GraphPane.XAxis.Scale.Min;

                        zg.GraphPane.XAxis.Scale.Min = Math.Max(0, SelectedLogEntry.Timestamp - (width / 2));
                        zg.GraphPane.XAxis.Scale.Max = zg.GraphPane.XAxis.Scale.Min + width;
                    }
                }

                // Rebuild text object
                if (SelectedLogEventTxtObj != null)
                {
                    zg.GraphPane.GraphObjList.Remove(SelectedLogEventTxtObj);
                }
                SelectedLogEventTxtObj = new TextObj("< Log event", (double)SelectedLogEntry.Timestamp, MarkerVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                SelectedLogEventTxtObj.ZOrder = ZOrder.A_InFront;
                SelectedLogEventTxtObj.FontSpec.Angle = 270.0F;
                zg.GraphPane.GraphObjList.Add(SelectedLogEventTxtObj);

                // Update zoom 
                this.zg.AxisChange();
                this.zg.Invalidate();
            }

            /// <summary>
            /// Clear the frames in the graph
            /// </summary>
            private void ClearFrames()
            {
                // Empties the whole object list, then nulls the references that point into it, so
                // later Remove calls and null checks match what is on the pane. Bar X positions
                // are kept for OnRedrawClicked. With both bars null, UpdateBarMeasurement blanks
                // the measurement labels.
                this.labelTicks.Text = string.Empty;
                this.labelDelta.Text = string.Empty;

                zg.GraphPane.GraphObjList.Clear();
                this.SelectedFrameTxtObj = null;
                this.SelectedEdgeTxtObj = null;
                this.A_Bar = null;
                this.B_Bar = null;
                UpdateBarMeasurement();

                this.zg.AxisChange();
                this.zg.Invalidate();
            }

            /// <summary>
            /// Clear the graph
            /// </summary>
            private void ClearEdges()
            {
                // Resets the levels so the first edge of a new set starts its step from the high
                // level, then empties the curve and its point list.
                this.lowLevel   =   GraphLowLevel;
                this.highLevel  =   GraphHighLevel;
                this.previousLevel = GraphHighLevel;

                this.lineBitscope.Clear();
                this.pointsBitscope.Clear();
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonPrefFrame_Click(object sender, EventArgs e)
            {
                // The selected frame label's X stands for the current frame. The previous frame is
                // the last one in array order whose start lies strictly before it. Nothing happens
                // until some frame has been selected.
                if (SelectedFrameTxtObj != null)
                {
                    DaliFrame frame = frames.ToList().FindLast(x => x.Timestamp < SelectedFrameTxtObj.Location.X);
                    if ((frame != null) && (ViewPortController != null))
                    {
                        ViewPortController.SelectFrame(frame);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonNextFrame_Click(object sender, EventArgs e)
            {
                if (SelectedFrameTxtObj != null)
                {
                    // The next frame is the first one in array order whose start lies strictly
                    // after the selected label's X.
                    DaliFrame frame = frames.ToList().Find(x => x.Timestamp > SelectedFrameTxtObj.Location.X);
                    if ((frame != null) && (ViewPortController != null))
                    {
                        ViewPortController.SelectFrame(frame);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonFirstFrame_Click(object sender, EventArgs e)
            {
                // Jumps to the first element of the shown array, or to the last in the Last
                // button's handler, by routing the selection through the controller.
                if (frames != null && frames.Count() > 0)
                {
                    ViewPortController.SelectFrame(frames[0]);
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonLastFrame_Click(object sender, EventArgs e)
            {
                if (frames != null && frames.Count() > 0)
                {
                    ViewPortController.SelectFrame(frames[frames.Count() - 1]);
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void checkBoxOfflineDecoderEnabled_Click(object sender, EventArgs e)
            {
                // Only the tab and enable state changes here. Edges fed to the decoder depend on
                // the checkbox at the time of the next edge notification.
                HandleTabControl();
            }
            #region IUserControl interface
            /// <summary>
            /// 
            /// </summary>
            public void Close()
            {
                // Stops the running offline decoder when the hosting form closes this control.
                this.DisableOfflineDecoder();
            }
            #endregion IUserControl interface

            /// <summary>
            /// 
            /// </summary>
            private void buttonViewToDataSelector_Click(object sender, EventArgs e)
            {
                // Sends the visible X range to the controller. The ulong casts drop the fractional
                // part; for example, 1234.9 becomes 1234.
                if (ViewPortController != null)
                {
                    ViewPortController.SetViewPort((ulong)zg.GraphPane.XAxis.Scale.Min, (ulong)zg.GraphPane.XAxis.Scale.Max);
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="frames"></param>
            private void ShowFrameTiming(DaliFrame[] frames)
            {
                // Labels the gap from each frame's end to the next frame's start, centred in the
                // gap. For example, a frame at 1000 of length 800 ends at 1800; if the next frame
                // starts at 11000, the label reads 9200 at 1800 + 4600 = 6400. delta / 2 is
                // unsigned integer division, so 9201 also gives 4600.
                DaliFrame prevFrame = null;
                GraphPane myPane = zg.GraphPane;

                foreach (DaliFrame frame in frames)
                {
                    if (prevFrame != null)
                    {
                        UInt64 delta = frame.Timestamp - (prevFrame.Timestamp + prevFrame.FrameLength);
                        TextObj txt = new TextObj(delta.ToString(), prevFrame.Timestamp + prevFrame.FrameLength + (delta / 2), FrameTimingTextVerticalPosition, CoordType.AxisXYScale, AlignH.Center, AlignV.Center);
                        txt.FontSpec.Fill.IsVisible = false;
                        txt.FontSpec.FontColor = System.Drawing.Color.RosyBrown;
                        txt.FontSpec.Border.IsVisible = false;
                        txt.FontSpec.Size = 10.0F;
                        // E_BehindCurves keeps the gap numbers under the bitscope line.
                        txt.ZOrder = ZOrder.E_BehindCurves;

                        myPane.GraphObjList.Add(txt);
                    }
                    prevFrame = frame;
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="edges"></param>
            private void ShowBitTiming(DaliBuster2Edge[] edges)
            {
                // Labels the time between consecutive edges, centred between them. For example,
                // edges at 1000 and 1416 give "416" at 1208. Labels alternate between Y 2.5 and
                // 2.3 only when the Alt option is checked; otherwise all sit at 2.5. The
                // alternation advances once per label, not per edge.
                DaliBuster2Edge prevEdge = null;
                GraphPane myPane = zg.GraphPane;

                Boolean alt = false;

                foreach (DaliBuster2Edge edge in edges)
                {
                    if (prevEdge != null)
                    {
                        UInt64 delta = edge.Timestamp - prevEdge.Timestamp;
                        double ypos = alt ? EdgeTimingTextVerticalPositionLow : EdgeTimingTextVerticalPositionHigh;
                        TextObj txt = new TextObj(delta.ToString(), prevEdge.Timestamp + (delta / 2), ypos, CoordType.AxisXYScale, AlignH.Center, AlignV.Center);
                        txt.FontSpec.Fill.IsVisible = false;
                        txt.FontSpec.FontColor = System.Drawing.Color.RosyBrown;
                        txt.FontSpec.Border.IsVisible = false;
                        txt.FontSpec.Size = 10.0F;
                        txt.ZOrder = ZOrder.A_InFront;

                        myPane.GraphObjList.Add(txt);

                        if (this.checkBoxAlt.Checked)
                        {
                            alt = !alt;
                        }
                    }
                    prevEdge = edge;
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void checkBoxBitTiming_CheckedChanged(object sender, EventArgs e)
            {
                // The Alt option only affects bit timing labels, so it is usable only while bit
                // timing is checked.
                checkBoxAlt.Enabled = checkBoxBitTiming.Checked;
            }

            /// <summary>
            /// 
            /// </summary>
            private void HandleTabControl()
            {
                // The tab strip shows when either the offline decoder or the frame filter is
                // ticked. When it hides, the graph page is reselected so the view is not left on a
                // page that can no longer be reached.
                newTabControl1.HideTabs = (!checkBoxOfflineDecoderEnabled.Checked && !checkBoxFrameFilter.Checked);
                if (newTabControl1.HideTabs)
                {
                    newTabControl1.SelectedTab = tabPageGraph;
                }
                ucDecoderParams1.Enabled = (offline_decoder_id != UInt32.MaxValue);
                ucDecoderParams1.Enabled = (checkBoxOfflineDecoderEnabled.Checked);
                // The filter editor and its Save, Open and Apply buttons are enabled together,
                // following the frame filter checkbox through the chained assignment.
                ucFrameFilter1.Enabled = buttonSaveFilter.Enabled = buttonOpenFilter.Enabled = buttonApplyFilter.Enabled = (checkBoxFrameFilter.Checked);
            }

            /// <summary>
            /// 
            /// </summary>
            private void checkBoxFrameFilter_Click(object sender, EventArgs e)
            {
                // Ticking the filter only changes the tabs. Frames are refiltered on Apply, Redraw
                // or the next frame notification.
                HandleTabControl();
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonSaveFilter_Click(object sender, EventArgs e)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = @"Open filter";
                saveFileDialog.Filter = @"Filter files (*.filter)|*.filter|All files (*.*)|*.*";

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                // The dialog returns early on cancel. Otherwise the current filter is written to
                // the chosen path.
                ucFrameFilter1.Filter.Save(saveFileDialog.FileName);
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonOpenFilter_Click(object sender, EventArgs e)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = @"Open filter";
                openFileDialog.Filter = @"Filter files (*.filter)|*.filter|All files (*.*)|*.*";

                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                // The loaded filter replaces the editor's filter. The graph is not refiltered
                // until Apply or Redraw.
                ucFrameFilter1.Filter = new BusMonitorFilter().Open(openFileDialog.FileName);
            }

            /// <summary>
            /// 
            /// </summary>
            private void buttonApplyFilter_Click(object sender, EventArgs e)
            {
                // Apply replays the cached data through the Notify overloads so the filter takes
                // effect, then switches to the graph page.
                OnRedrawClicked(sender, e);
                newTabControl1.SelectTab(tabPageGraph);
            }

            /// <summary>
            /// Inject generated script
            /// </summary>
            private void OnViewToInjectorScript(object sender, EventArgs e)
            {
                // Builds script text from the shown frames and puts it on the clipboard. An
                // error-free frame whose last byte has 8 bits becomes a line such as "
                // InjectManchesterFrame(DeviceId, new byte[] {255,5}); // Id:7". When DaliUtils
                // can convert it, " -> <decoded>" is appended. Other frames become a comment line.
                // Lines end with CRLF.
                String text = "";

                DaliFrame prevFrame = null;
                if (frames == null) return;
                foreach (DaliFrame frame in frames)
                {
                    String captured = "";
                    if (frame.ErrorCode == 0 && frame.NumberOfBitsInLastByte == 8)
                    {
                        captured = "    InjectManchesterFrame(DeviceId, new byte[] {";
                        for (int i = 0; i < frame.NumberOfBytes && i < frame.Data.Length; i++)
                        {
                            captured += frame.Data[i].ToString() + ",";
                        }
                        // Bytes are appended as "255,5," and the trailing comma is removed by the
                        // regex before the closing braces.
                        captured = Regex.Replace(captured, @",$", "");
                        captured += "}); // Id:" + frame.Id.ToString();

                        if (frame.NumberOfBytes == 2)
                        {
                            IDaliObject dali_object = DaliUtils.Convert(frame.Data0, frame.Data1);
                            if (dali_object != null)
                            {
                                captured += " -> " + dali_object.ToString();
                            }
                        }
                        else if (frame.NumberOfBytes == 3)
                        {
                            IDaliObject dali_object = DaliUtils.Convert(frame.Data0, frame.Data1, frame.Data2);
                            if (dali_object != null)
                            {
                                captured += " -> " + dali_object.ToString();
                            }
                        }
                    }
                    else
                    {
                        captured = "    // Id:" + frame.Id.ToString() + " invalid frame in sequence (either bit timing or NumberOfBitsInLastByte!=8)";
                    }

                    // A Delay line is inserted only between frames whose Ids are consecutive. It
                    // measures start to start in whole milliseconds: starts at 1000 and 23500 give
                    // (22500 / 1000) = 22. Frames skipped by the filter break the Id chain, so no
                    // delay is written across them. prevFrame advances for invalid frames too.
                    if (prevFrame != null && prevFrame.Id == frame.Id - 1)
                    {
                        String delay_ms = ((frame.Timestamp - prevFrame.Timestamp) / 1000).ToString();
                        text += "    Delay(" + delay_ms + ");\r\n";
                    }

                    text += captured + "\r\n";

                    prevFrame = frame;
                }

                Clipboard.SetText(text);
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnViewToFreestyleInjectorScript(Object sender, EventArgs e)
            {
                // Copies every shown edge as a constructor call with its raw timestamp and Edge
                // value. For example, two edges give "  new DaliBuster2Edge(1000, 0),\r\n  new
                // DaliBuster2Edge(1416, 1) };". The regex strips the comma and CRLF after the last
                // entry before " };" is appended.
                String text = "DaliBuster2Edge[] edges = new DaliBuster2Edge[] {\r\n";

                if (edges == null) return;
                foreach (DaliBuster2Edge f in edges)
                {
                    text += "  new DaliBuster2Edge(" + (f.Timestamp).ToString() + ", " + f.Edge + "),\r\n";
                }
                text = Regex.Replace(text, @",\r\n$", "");
                text += " };\r\n";
                text += "InjectEdges(DeviceId, edges);\r\n";

                Clipboard.SetText(text);
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnViewToFreestyleInjectorScriptStartAtZero(Object sender, EventArgs e)
            {
                // Same as the raw export, but each timestamp is made relative to the first edge,
                // so edges at 1000 and 1416 export as 0 and 416. An empty array skips the loop, so
                // edges[0] is never read.
                String text = "DaliBuster2Edge[] edges = new DaliBuster2Edge[] {\r\n";

                if (edges == null) return;
                foreach (DaliBuster2Edge f in edges)
                {
                    DaliBuster2Edge firstEdge = edges[0];
                    text += "  new DaliBuster2Edge(" + (f.Timestamp - firstEdge.Timestamp).ToString() + ", " + f.Edge + "),\r\n";
                }
                text = Regex.Replace(text, @",\r\n$", "");
                text += " };\r\n";
                text += "InjectEdges(DeviceId, edges);\r\n";

                Clipboard.SetText(text);
            }

            /// <summary>
            /// Notify(DaliFrame[]) clears every graph object, bars included, so whether each bar
            /// existed is captured first. The bars are then rebuilt from their saved X positions.
            /// Frames are replayed before edges because the edge filter reads this.frames.
            /// Selection labels are not recreated.
            /// </summary>
            private void OnRedrawClicked(object sender, EventArgs e)
            {
                // Remember X-Pos
                TextObj A_Bar_Temp = A_Bar;
                TextObj B_Bar_Temp = B_Bar;

                // Re-process All Arrays
                if (this.original_frames != null) Notify(this.original_frames);
                if (this.original_edges != null) Notify(this.original_edges);
                if (this.original_markers != null) Notify(this.original_markers);

                // Re-draw bars
                if (A_Bar_Temp != null) CreateABar(A_Bar_X_pos);
                if (B_Bar_Temp != null) CreateBBar(B_Bar_X_pos);

                UpdateBarMeasurement();

                // Update the graph
                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary>
            /// The index follows the combo items A-B, B-A, C-A and C-B, where C is the cursor X.
            /// With A at 5000 and B at 3200, A-B shows 1800 us and Math.Round(1.8) = 2 ms.
            /// Math.Round rounds halves to even, so 2.5 ms shows 2. The labels are blanked when a
            /// needed bar is missing or no item is selected.
            /// </summary>
            private void UpdateBarMeasurement()
            {
                bool clearLabels = true;
                switch (comboBoxBars.SelectedIndex)
                {
                    case 0: //A to B
                        {
                            if (A_Bar != null && B_Bar != null)
                            {
                                clearLabels = false;

                                // The microsecond value is rounded on its own, and the millisecond
                                // value is computed from the unrounded difference.
                                labelBarUS_Value.Text = (Math.Round(A_Bar_X_pos - B_Bar_X_pos)).ToString();
                                labelBarMSEC_Value.Text = (Math.Round((A_Bar_X_pos - B_Bar_X_pos) / 1000)).ToString();
                            }
                        }
                        break;
                    case 1: //B to A
                        {
                            if (A_Bar != null && B_Bar != null)
                            {
                                clearLabels = false;

                                labelBarUS_Value.Text = (Math.Round(B_Bar_X_pos - A_Bar_X_pos)).ToString();
                                labelBarMSEC_Value.Text = (Math.Round((B_Bar_X_pos - A_Bar_X_pos) / 1000)).ToString();
                            }
                        }
                        break;
                    case 2: //C to A
                        {
                            if (A_Bar != null)
                            {
                                clearLabels = false;

                                // C-A measures from bar A to the cursor: with the cursor at 7000
                                // and A at 5000, it shows 2000 us and 2 ms. It changes on every
                                // mouse move.
                                labelBarUS_Value.Text = (Math.Round(lastMousePos.X - A_Bar_X_pos)).ToString();
                                labelBarMSEC_Value.Text = (Math.Round((lastMousePos.X - A_Bar_X_pos) / 1000)).ToString();
                            }
                        }
                        break;
                    case 3: //C to B
                        {
                            if (B_Bar != null)
                            {
                                clearLabels = false;

                                labelBarUS_Value.Text = (Math.Round(lastMousePos.X - B_Bar_X_pos)).ToString();
                                labelBarMSEC_Value.Text = (Math.Round((lastMousePos.X - B_Bar_X_pos) / 1000)).ToString();
                            }
                        }
                        break;
                }
                if (clearLabels)
                {
                    labelBarUS_Value.Text = "";
                    labelBarMSEC_Value.Text = "";
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="x_pos"></param>
            private void CreateABar(double x_pos)
            {
                // Remove old bar
                if (A_Bar != null)
                {
                    // Any existing A bar is removed first, so only one A bar is ever on the pane.
                    // Then the position is saved and a blue vertical "< A BAR " label is added at
                    // Y 0.8.
                    zg.GraphPane.GraphObjList.Remove(A_Bar);
                    A_Bar = null;
                }

                A_Bar_X_pos = x_pos;
                A_Bar = new TextObj("< A BAR ", x_pos, MarkerVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                A_Bar.FontSpec.Fill = new Fill(BarBgColor, GraphBgColor, 45.0F);
                A_Bar.FontSpec.FontColor = this.BarFgColor;
                A_Bar.FontSpec.IsDropShadow = false;
                A_Bar.FontSpec.Border.IsVisible = false;
                A_Bar.FontSpec.Size = 11.0F;
                A_Bar.ZOrder = ZOrder.A_InFront;
                A_Bar.FontSpec.Angle = 270.0F;
                zg.GraphPane.GraphObjList.Add(A_Bar);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="x_pos"></param>
            private void CreateBBar(double x_pos)
            {
                // Remove old bar
                if (B_Bar != null)
                {
                    // Mirrors CreateABar for bar B, with the same style and height and its own
                    // position field.
                    zg.GraphPane.GraphObjList.Remove(B_Bar);
                    B_Bar = null;
                }

                B_Bar_X_pos = x_pos;
                B_Bar = new TextObj("< B BAR ", x_pos, MarkerVerticalPosition, CoordType.AxisXYScale, AlignH.Left, AlignV.Center);
                B_Bar.FontSpec.Fill = new Fill(BarBgColor, GraphBgColor, 45.0F);
                B_Bar.FontSpec.FontColor = this.BarFgColor;
                B_Bar.FontSpec.IsDropShadow = false;
                B_Bar.FontSpec.Border.IsVisible = false;
                B_Bar.FontSpec.Size = 11.0F;
                B_Bar.ZOrder = ZOrder.A_InFront;
                B_Bar.FontSpec.Angle = 270.0F;
                zg.GraphPane.GraphObjList.Add(B_Bar);
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnABarClicked(Object sender, EventArgs e)
            {
                // The bar goes at lastMousePos.X, the graph X of the last mouse move over the
                // chart.
                CreateABar(lastMousePos.X);

                UpdateBarMeasurement();

                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnBBarClicked(Object sender, EventArgs e)
            {
                // Places bar B at the last mouse X, refreshes the measurement and repaints.
                CreateBBar(lastMousePos.X);

                UpdateBarMeasurement();

                zg.AxisChange();
                zg.Invalidate();
            }

            /// <summary>
            /// 
            /// </summary>
            private void MakeBarVisible(double x_pos)
            {
                // Scrolls only when the bar is off-screen. It then centres the bar and keeps the
                // width, with no clamp at 0. For example, a range of 0 to 10000 with the bar at
                // 30000 gives halfWidth 5000 and a new range of 25000 to 35000.
                if ((x_pos < zg.GraphPane.XAxis.Scale.Min) || (x_pos > zg.GraphPane.XAxis.Scale.Max))
                {
                    double halfWidth = (zg.GraphPane.XAxis.Scale.Max - zg.GraphPane.XAxis.Scale.Min)/2;
                    zg.GraphPane.XAxis.Scale.Min = x_pos - halfWidth;
                    zg.GraphPane.XAxis.Scale.Max = zg.GraphPane.XAxis.Scale.Min + (2 * halfWidth);

                    // Update zoom 
                    zg.AxisChange();
                    zg.Invalidate();
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnGotoABarClicked(Object sender, EventArgs e)
            {
                // Goto the bar if there is any
                if (A_Bar != null) MakeBarVisible(A_Bar_X_pos);
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnGotoBBarClicked(Object sender, EventArgs e)
            {
                // Goto the bar if there is any
                if (B_Bar != null) MakeBarVisible(B_Bar_X_pos);
            }

            /// <summary>
            /// 
            /// </summary>
            private void OnRemoveBarsClicked(Object sender, EventArgs e)
            {
                // Each bar object is removed from the pane and nulled. Saved X positions stay, but
                // Redraw rebuilds only bars whose objects are non-null.
                if (A_Bar != null)
                {
                    zg.GraphPane.GraphObjList.Remove(A_Bar);
                    A_Bar = null;
                }

                if (B_Bar != null)
                {
                    zg.GraphPane.GraphObjList.Remove(B_Bar);
                    B_Bar = null;
                }

                UpdateBarMeasurement();

                this.zg.AxisChange();
                this.zg.Invalidate();
            }

            private void UCFramescopeViewer_Load(object sender, EventArgs e)
            {
                // Selecting A-B on load raises SelectedIndexChanged, which sets the measurement
                // label captions.
                this.comboBoxBars.SelectedIndex = 0;
            }

            private void comboBoxBars_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Captions take the selected mode's text, such as "A-B [us]:" and "A-B [msec]:".
                labelBarUS.Text = comboBoxBars.SelectedItem.ToString() + " [us]:";
                labelBarMSEC.Text = comboBoxBars.SelectedItem.ToString() + " [msec]:";
                UpdateBarMeasurement();
            }

            /// <summary> 
            /// View Port Controller
            /// </summary> 
            public IViewPortController ViewPortController
            {
                // Set by the owner. Several handlers skip marker, selection and viewport calls
                // when it is null.
                get;
                set;
            }
        }
    }
}
