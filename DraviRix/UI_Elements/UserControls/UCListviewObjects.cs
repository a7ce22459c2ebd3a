/*
 * Lists frames like the frame list, but wraps each one in a container whose text decodes the
 * frame's bytes into a readable command where possible. SelectFrame and double-click translate
 * between containers and raw frames, so the viewport controller never sees the wrapper.
 */
using System;
using System.Windows.Forms;
using DraviRix.DaliBuster2Driver;
using System.Linq;

namespace DraviRix.UI_Elements.UserControls
{
    public class UCListviewObjects : System.Windows.Forms.ListBox, IDaliFramescopeObserver
    {
        public IViewPortController ViewPortController { get; set; }
        public UCListviewObjects()
        {
            this.DoubleClick += DoubleClickEvent;
        }

        public void Notify(DaliFrame[] frames)
        {
            this.Items.Clear();
            foreach(var frame in frames)
            {
                this.Items.Add(new FrameContainter(frame));
            }
        }

        public void SelectFrame(DaliFrame SelectedFrame)
        {
            // The items are containers, so assigning the raw frame directly would match nothing.
            // The container is found by comparing frames with ==, and Find returns null when no
            // container holds the frame.
            this.SelectedItem = Items.Cast<FrameContainter>().ToList().Find(x => x.frame == SelectedFrame);
        }

        private void DoubleClickEvent(object sender, EventArgs e)
        {
            FrameContainter selectedFrame = (FrameContainter)this.SelectedItem;
            // A double-click with nothing selected stops here instead of reaching the controller.
            if (selectedFrame != null && this.ViewPortController != null)
            {
                this.ViewPortController.SelectFrame(selectedFrame.frame);
            }
        }

    }

    class FrameContainter
    {
        public DaliFrame frame { get; set; }
        public FrameContainter(DaliFrame frame)
        {
            this.frame = frame;
        }

        public override string ToString()
        {
            // Frames with an error code or a partial last byte are not decoded and fall back to
            // the frame's own text.
            if (frame.ErrorCode != 0 || frame.NumberOfBitsInLastByte != 8)
                return frame.ToString();

            // Two- and three-byte frames are decoded; when Convert returns null, control falls
            // through to the final fallback.
            if (frame.NumberOfBytes == 2)
            {
                DraviRix.Dali.IDaliObject obj = DraviRix.Dali.DaliUtils.Convert(frame.Data0, frame.Data1);
                if (obj != null)
                    return string.Format("{0}, {1}, {2}, {3} (0x{4}, 0x{5})", frame.Id, frame.Time, frame.Timestamp,
                            DraviRix.Dali.DaliUtils.ToString(obj), frame.Data0.ToString("x2"), frame.Data1.ToString("x2"));
            }
            else if (frame.NumberOfBytes == 3)
            {
                DraviRix.Dali.IDaliObject obj = DraviRix.Dali.DaliUtils.Convert(frame.Data0, frame.Data1, frame.Data2);
                if (obj != null)
                    return string.Format("{0}, {1}, {2}, {3} (0x{4}, 0x{5}, 0x{6})", frame.Id, frame.Time, frame.Timestamp,
                            DraviRix.Dali.DaliUtils.ToString(obj), frame.Data0.ToString("x2"), frame.Data1.ToString("x2"),
                            frame.Data2.ToString("x2"));
            }
            if (frame.NumberOfBytes == 1)
            {
                // A one-byte frame is not decoded; its byte is printed as the answer value.
                return string.Format("{0}, {1}, {2}, Answer: {3}", frame.Id, frame.Time, frame.Timestamp, frame.Data0);
            }

            return frame.ToString();
        }
    }
}
