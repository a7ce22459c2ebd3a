/*
 * Fails the run with PrinterError when label printing is on and the selected printer is not
 * connected. With printing off, it passes without looking at any printer.
 */
using ActivitiesInterface;
using Languages.Resources;
using PrinterModule;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities
{
    /// <summary>
    /// When labels are printed, checks that the selected printer is connected.
    /// </summary>
    public class ValidateDirectPrinterActivity : ActivityBase
    {
        public ValidateDirectPrinterActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.ValidateDirectPrinter;
            // Because of the short-circuit, PrinterIsConnected is only called when printing is
            // enabled.
            if (Storage.LabelPrintingEnablePrinter && !PrinterUtility.PrinterIsConnected(Storage.LabelPrintingSelectedPrinter))
            {
                return Fail(Step.PrinterError, ErrorCode.ACT_VALIDATEDIRECTPRINTERACTIVITY_PRINTERNOTCONNECTED, ComponentStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected);
            }

            return new SuccessPurpose();
        }
    }
}
