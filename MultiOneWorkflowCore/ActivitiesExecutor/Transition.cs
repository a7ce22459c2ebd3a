/*
 * Represents one node of the state machine: an activity plus a map from outcome type to target
 * activity id. The six OnX properties wrap GetActivityIdForTransition and
 * SetActivityIdForTransition. Setting null or empty removes an edge rather than storing it, and
 * reading an absent edge yields null. StateMachine reads edges when choosing the next activity and
 * clears them through the properties when a node is removed.
 */
namespace ActivitiesExecutor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ActivitiesInterface;

    public class Transition : ICloneable, IEquatable<Transition>
    {
        /// <summary>
        /// At most one target per outcome; an absent key means no edge for that outcome.
        /// </summary>
        private readonly Dictionary<TransitionType, string> _activityIds = new Dictionary<TransitionType, string>();

        /// <summary>
        /// The activity is required and cannot be replaced afterwards, since the property has only
        /// a getter.
        /// </summary>
        public Transition(IActivity activity)
        {
            if (activity == null)
            {
                throw new ArgumentNullException("activity");
            }

            this.Activity = activity;
        }

        public IActivity Activity { get; }

        public string OnSuccess
        {
            get => this.GetActivityIdForTransition(TransitionType.Success);
            set => this.SetActivityIdForTransition(TransitionType.Success, value);
        }
        
        public string OnBatchSuccess
        {
            get => this.GetActivityIdForTransition(TransitionType.BatchSuccess);
            set => this.SetActivityIdForTransition(TransitionType.BatchSuccess, value);
        }

        public string OnFailure
        {
            get => this.GetActivityIdForTransition(TransitionType.Fail);
            set => this.SetActivityIdForTransition(TransitionType.Fail, value);
        }

        public string OnCancel
        {
            get => this.GetActivityIdForTransition(TransitionType.Cancel);
            set => this.SetActivityIdForTransition(TransitionType.Cancel, value);
        }

        public string OnSkip
        {
            get => this.GetActivityIdForTransition(TransitionType.Skip);
            set => this.SetActivityIdForTransition(TransitionType.Skip, value);
        }

        public string OnRetry
        {
            get => this.GetActivityIdForTransition(TransitionType.Retry);
            set => this.SetActivityIdForTransition(TransitionType.Retry, value);
        }

        /// <summary>
        /// Returns null for a missing edge; callers such as StateMachine.GetNextActivity treat null
        /// as having no transition.
        /// </summary>
        public string GetActivityIdForTransition(TransitionType transitionType)
        {
            if (_activityIds.TryGetValue(transitionType, out var activityId))
            {
                return activityId;
            }

            return null;
        }

        /// <summary>
        /// Null or empty deletes the entry, so the map never holds empty ids, which keeps the count
        /// comparison in Equals meaningful. Targets are not checked against any state machine.
        /// </summary>
        public void SetActivityIdForTransition(TransitionType transitionType, string activityId)
        {
            if (string.IsNullOrEmpty(activityId) == false)
            {
                this._activityIds[transitionType] = activityId;
            }
            else
            {
                if (this._activityIds.ContainsKey(transitionType))
                {
                    this._activityIds.Remove(transitionType);
                }
            }
        }

        /// <summary>
        /// Copies the edges of the six named outcomes through the properties, while the new
        /// Transition shares the same activity instance.
        /// </summary>
        public object Clone()
        {
            return new Transition(Activity)
            {
                OnSuccess = OnSuccess,
                OnBatchSuccess = OnBatchSuccess,
                OnFailure = OnFailure,
                OnCancel = OnCancel,
                OnRetry = OnRetry,
                OnSkip = OnSkip
            };
        }

        /// <summary>
        /// Compares only the target ids per outcome, regardless of order; Activity is ignored, so
        /// two different activities with the same edges are equal.
        /// </summary>
        public bool Equals(Transition other)
        {
            if (other == null)
            {
                return false;
            }

            // An equal count plus a match for every key amounts to set equality; for example,
            // {Success:"B"} versus {Success:"B", Fail:"C"} fails on count.
            return this._activityIds.Count == other._activityIds.Count
                && this._activityIds.All(pair => other._activityIds.TryGetValue(pair.Key, out var id) && id == pair.Value);
        }
    }
}
