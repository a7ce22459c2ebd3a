using System.Linq;
using System.Text.RegularExpressions;
using DraviRix.Dali;
using DraviRix.DaliBuster2Driver;
using DraviRix.Utilities;

namespace DraviRix.UI_Elements.Forms
{
    /// <summary>
    /// The frame filter of the frame-scope viewer, kept in *.filter files. Each ticked check keeps
    /// the frames that match its pattern (a regular expression; empty matches every frame of its
    /// kind): Dali the DALI command the bytes decode to, Error the error name of faulty frames,
    /// Valid the bytes of error-free frames ("0xff 0x00"). The checks join from left to right by
    /// "or", or by "and" where DaliAndError or ErrorAndValid is ticked. No ticked check keeps all.
    /// </summary>
    public class BusMonitorFilter
    {
        public bool CheckDali { get; set; }
        public bool CheckErrorFrames { get; set; }
        public bool CheckValidFrames { get; set; }
        public bool DaliAndError { get; set; }
        public bool ErrorAndValid { get; set; }
        public string Dali { get; set; }
        public string Error { get; set; }
        public string Valid { get; set; }

        public BusMonitorFilter Open(string file)
        {
            return XmlStreamer<BusMonitorFilter>.FromXmlFile(file);
        }

        public void Save(string file)
        {
            XmlStreamer<BusMonitorFilter>.ToXmlFile(this, file);
        }

        public DaliFrame[] Check(DaliFrame[] frames)
        {
            return frames.Where(Keep).ToArray();
        }

        private bool Keep(DaliFrame frame)
        {
            bool? keep = null;
            if (CheckDali)
            {
                IDaliObject obj = frame.NumberOfBytes == 2 ? DaliUtils.Convert(frame.Data0, frame.Data1)
                                : frame.NumberOfBytes == 3 ? DaliUtils.Convert(frame.Data0, frame.Data1, frame.Data2) : null;
                keep = Join(keep, false, obj != null && Matches(Dali, DaliUtils.ToString(obj)));
            }
            if (CheckErrorFrames)
            {
                keep = Join(keep, DaliAndError, frame.ErrorCode != 0 && Matches(Error, ((FrameErrors)frame.ErrorCode).ToString()));
            }
            if (CheckValidFrames)
            {
                string bytes = string.Join(" ", frame.Data.Take(frame.NumberOfBytes).Select(b => string.Format("0x{0:x2}", b)));
                keep = Join(keep, ErrorAndValid, frame.ErrorCode == 0 && Matches(Valid, bytes));
            }
            return keep ?? true;
        }

        private static bool Join(bool? before, bool and, bool match)
        {
            return before == null ? match : and ? before.Value && match : before.Value || match;
        }

        private static bool Matches(string pattern, string text)
        {
            return string.IsNullOrEmpty(pattern) || Regex.IsMatch(text, pattern);
        }
    }
}
