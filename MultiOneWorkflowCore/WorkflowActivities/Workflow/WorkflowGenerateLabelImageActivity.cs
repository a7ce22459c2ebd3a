/*
 * Draws a 600 by 300 white label for the read device when printing is enabled and stores it in
 * Storage.LabelImage. The text lines are gathered first: the device name, then each optional line
 * that its label printing setting allows, passed through Add. They are then drawn from the top
 * down, with an optional QR code in the top-right corner. Argument and GDI+ errors while drawing
 * become a LabelCreationError failure instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ActivitiesInterface;
using Languages.Resources;
using QRCoder;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// When labels are printed, draws the device's label: its name and the items the label
    /// printing settings ask for (the AOC feature's value, version, serial number, date, the two
    /// custom fields), and a QR code of its GTIN and serial number.
    /// </summary>
    public class WorkflowGenerateLabelImageActivity : ActivityBase
    {
        public WorkflowGenerateLabelImageActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.GenerateLabelImage;
            if (!Storage.LabelPrintingEnablePrinter)
            {
                return new SuccessPurpose();
            }

            var device = Storage.ReadDevice;
            var lines = new List<string> { device.DisplayName };
            // The AOC feature is matched case-insensitively. When it is absent, aoc is null and
            // the AOC line is skipped, but aoc?.Value is still needed because the argument string
            // is built before Add checks the flag.
            var aoc = device.Features.FirstOrDefault(feature => string.Equals(feature.FeatureId, "AOC", StringComparison.OrdinalIgnoreCase));
            Add(lines, Storage.LabelPrintingPrintAocCurrent && aoc != null, "AOC: " + aoc?.Value);
            // Uses the feature file's device version, or the firmware version when no feature file
            // has been read or it gives no version.
            Add(lines, Storage.LabelPrintingPrintVersion, "Version: " + (Storage.FeatureConfigFileData?.DeviceInfo.DeviceVersion ?? device.Identity.FirmwareVersion));
            Add(lines, Storage.LabelPrintingPrintDeviceUniqueId, "S/N: " + device.Identity.SerialNumber);
            // The invariant culture keeps the date format the same on every machine.
            Add(lines, Storage.LabelPrintingPrintDate, DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Add(lines, Storage.LabelPrintingPrintCustomField1, Storage.SpecificLabelDataValue1);
            Add(lines, Storage.LabelPrintingPrintCustomField2, Storage.SpecificLabelDataValue2);
            try
            {
                var label = new Bitmap(600, 300);
                using (var graphics = Graphics.FromImage(label))
                using (var font = new Font(FontFamily.GenericSansSerif, 20, GraphicsUnit.Pixel))
                {
                    graphics.Clear(Color.White);
                    for (int i = 0; i < lines.Count; i++)
                    {
                        // Rows are 30 px apart, starting at y 10. The seventh and last possible
                        // line starts at 10 + 30 × 6 = 190, inside the 300 px height.
                        graphics.DrawString(lines[i], font, Brushes.Black, 10, 10 + 30 * i);
                    }

                    if (Storage.LabelPrintingPrintQrCode)
                    {
                        using (var data = new QRCodeGenerator().CreateQrCode(device.Identity.Gtin + "-" + device.Identity.SerialNumber, QRCodeGenerator.ECCLevel.M))
                        using (var code = new QRCode(data).GetGraphic(6))
                        {
                            // Subtracting the code's width aligns it with the right edge.
                            // GetGraphic(6) draws each QR module as 6 pixels.
                            graphics.DrawImage(code, label.Width - code.Width, 0);
                        }
                    }
                }

                // The label is stored only after all drawing has succeeded, so a failed drawing
                // leaves LabelImage unchanged.
                Storage.LabelImage = label;
            }
            catch (Exception exception) when (exception is ArgumentException || exception is System.Runtime.InteropServices.ExternalException)
            {
                return Fail(Step.LabelCreationError, ErrorCode.OWFG_ACTIVATION_GENERATELABELIMAGEACTIVITY_LABELCOULDNOTBECREATED, ComponentStrings.GenerateLabelImageActivity_LabelCannotBeCreated + " " + exception.Message);
            }

            return new SuccessPurpose();
        }

        private static void Add(List<string> lines, bool wanted, string line)
        {
            if (wanted)
            {
                lines.Add(line);
            }
        }
    }
}
