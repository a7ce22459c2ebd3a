using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// Validate the batch size
    /// </summary>
    public class BatchSizeValidationRule : ValidationRule
    {
        /// <summary>
        /// Get / Set batch minimum size allowed
        /// </summary>
        public uint MinimumBatchSize { get; set; }

        /// <summary>
        /// Get / Set batch maximum size allowed
        /// </summary>
        public uint MaximumBatchSize { get; set; }

        /// <summary>
        /// Override function of the derived Validation Rule class
        /// </summary>
        /// <param name="value">Input from the XAML text box</param>
        /// <param name="cultureInfo">Culture info</param>
        /// <returns>On validation success, return a valid result otherwise error</returns>
        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            ValidationResult validationResult;

            int batchSize;
            string errorString;
            string input = string.Empty;

            // A null value leaves the input empty, which is rejected below.
            if (value != null)
            {
                input = value.ToString();
            }

            // Comparing the int with the uint limits widens both to long, so a negative entry such
            // as "-1" fails the minimum check instead of wrapping. TryParse rejects decimals and
            // anything beyond Int32.MaxValue, so a maximum above that can never be reached.
            if (string.IsNullOrEmpty(input) || !Int32.TryParse(input, out batchSize) || batchSize < MinimumBatchSize || batchSize > MaximumBatchSize)
            {
                // The minimum is passed as the first format argument and the maximum as the
                // second.
                errorString = string.Format(Languages.Resources.WorkflowStrings.BatchSizeValidationRule_EnterValueBetween, MinimumBatchSize, MaximumBatchSize);
                validationResult = new ValidationResult(false, errorString);
            }
            else
            {
                validationResult = new ValidationResult(true, null);
            }

            return validationResult;
        }
    }
}
