using ActivitiesInterface;
using Languages.Resources;
using PrinterModule;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities
{
    /// <summary>
    /// When labels are printed, prints the device's label on the selected printer, by the printer
    /// module's printer for its type, and checks that the printer completed it.
    /// </summary>
    public class PrintingActivity : ActivityBase
    {
        public PrintingActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.Printing;
            if (!Storage.LabelPrintingEnablePrinter)
            {
                return new SuccessPurpose();
            }

            var name = Storage.LabelPrintingSelectedPrinter;
            var printer = PrinterFactory.CreatePrinter(name, PrinterUtility.GetPrinterType(name));
            PrinterEventArgs result = null;
            printer.PrintCommandIssued += (sender, e) => result = e;
            printer.Print(Storage.LabelImage);
            if (result?.ExitCode != PrintExitCode.Completed)
            {
                return Fail(Step.PrintingError, ErrorCode.ACT_PRINTINGACTIVITY_PRINTINGFAILED, ComponentStrings.PrintingActivity_PrintingErrorOccurred + " " + result?.ExitCode + " " + result?.ToStringCustom());
            }

            Log("Label printed on " + name + ".");
            return new SuccessPurpose();
        }
    }
}
