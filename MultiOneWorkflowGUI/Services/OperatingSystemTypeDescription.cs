using CommLayerInterface;

namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// The kinds of interface the pages tell apart, each described by its communication type.
    /// </summary>
    public sealed class OperatingSystemTypeDescription
    {
        /// <summary>
        /// The interface scheduler files run over: DALI, whose frames they hold.
        /// </summary>
        public static readonly OperatingSystemTypeDescription SchedulerTypePrint = new OperatingSystemTypeDescription(CommType.Dali);

        private OperatingSystemTypeDescription(CommType description)
        {
            Description = description;
        }

        public CommType Description { get; }
    }
}
