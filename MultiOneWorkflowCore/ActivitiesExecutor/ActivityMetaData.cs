/*
 * Pairs an activity id with its activity and a flag saying whether the state machine lists it as
 * final; StateMachine builds one for the start, shutdown or next activity.
 */
namespace ActivitiesExecutor
{
    using ActivitiesInterface;

    public class ActivityMetaData
    {
        public ActivityMetaData(string activityId, IActivity activity, bool isFinalActivity)
        {
            this.ActivityId = activityId;
            this.Activity = activity;
            this.IsFinalActivity = isFinalActivity;
        }

        public string ActivityId { get; private set; }

        public IActivity Activity { get; private set; }

        public bool IsFinalActivity { get; private set; }
    }
}
