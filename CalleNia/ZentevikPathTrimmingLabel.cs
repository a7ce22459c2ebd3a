/*
 * Shows a file or folder path in a label and shortens it to fit the label's current width. The
 * text is recomputed from ActualWidth whenever FilePath changes, once the label loads and on every
 * later size change. To shorten it, MakeFitString splits an existing path into directory and file
 * name and drops characters from the end of the directory until the measured text fits.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CalleNia.Properties;

namespace CalleNia
{
    /// <summary>
    /// ZentevikPathTrimmingLabel.cs : A modified class for label control.
    /// </summary>
    public class ZentevikPathTrimmingLabel : Label
    {
        public static readonly System.Windows.DependencyProperty FilePathProperty =
        System.Windows.DependencyProperty.Register("FilePath", typeof(string),
          typeof(ZentevikPathTrimmingLabel), new UIPropertyMetadata(string.Empty)
          );

        public ZentevikPathTrimmingLabel()
        {
            // SizeChanged is only hooked once the label has loaded; until then, changes to
            // FilePath alone update the content.
            this.Loaded += this.OnZentevikPathTrimmingLabel_Loaded;
        }

        public string FilePath
        {
            get { return (string)this.GetValue(FilePathProperty); }
            set { this.SetValue(FilePathProperty, value); }
        }

        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Before the first layout ActualWidth is 0, so this falls into the under-20 branch and
            // shows the full path.
            if (e.Property == FilePathProperty)
            {
                this.Content = this.MakeFitString(this.ActualWidth);
            }

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Called when Loaded event occurs
        /// </summary>
        private void OnZentevikPathTrimmingLabel_Loaded(object sender, RoutedEventArgs e)
        {
            this.SizeChanged += this.OnZentevikPathTrimmingLabel_SizeChanged;

            this.Content = this.MakeFitString(this.ActualWidth);
        }

        /// <summary>
        /// Called when Size Changed occures (when window is resized)
        /// </summary>
        private void OnZentevikPathTrimmingLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Content = this.MakeFitString(this.ActualWidth);
        }

        /// <summary>
        /// (Re)defines label's content according to its size)
        /// </summary>
        private string MakeFitString(double width)
        {
            // Any width under 20, including the 0 seen before layout, returns the path untrimmed.
            if (width < 20)
            {
                return this.FilePath;
            }

            string filename = string.Empty;
            string dirname = string.Empty;

            // Check whether filePath is file or directory
            if (File.Exists(this.FilePath) || Directory.Exists(this.FilePath))
            {
                // Only paths that exist on disk are split; for any other path both parts stay
                // empty and the loop measures just the separator.
                filename = Path.GetFileName(this.FilePath);
                dirname = Path.GetDirectoryName(this.FilePath);
            }

            bool fits = false;
            bool trimmed = false;

            while (!fits)
            {
                // Gets FormattedText
                var formattedText = new FormattedText(
                    string.Format("{0}\\{1}", dirname, filename),
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    this.FontFamily.GetTypefaces().First(),
                    this.FontSize,
                    this.Foreground
                    );

                // FontSize is kept as spare room: at width 200 and FontSize 12, the text must
                // measure under 188.
                fits = formattedText.Width + this.FontSize < width;
                if (fits)
                {
                    break;
                }

                trimmed = true;

                // nothing left to trim
                if (string.IsNullOrEmpty(dirname))
                {
                    break;
                }

                // Trim by one char from the end
                dirname = dirname.Substring(0, dirname.Length - 1);

                // no space to fit
                if (dirname.Length == 0)
                {
                    // Once the whole directory has been cut away, only the file name is shown,
                    // after a leading ellipsis.
                    return "... " + filename;
                }
            }

            // filePath fits without trimming
            if (!trimmed)
            {
                // A path that fit on the first pass is returned exactly as given, not rebuilt from
                // its two parts.
                return this.FilePath;
            }

            // The shortened directory carries no ellipsis, for example "C:\Data\Projects\a.txt"
            // can become "C:\Data\Pro\a.txt".
            return string.Format("{0}\\{1}", dirname, filename);
        }
    }
}
