/*
 * Holds a workflow graph as a dictionary from activity id to Transition, where each Transition
 * carries the activity and its outgoing edges per outcome. Nodes must be added with AddTransition
 * first, since the StartActivityId and FinalActivitiesIds setters reject ids not yet registered.
 * ShutdownActivityId must already be among the final ids, so FinalActivitiesIds has to be set
 * before it. At run time GetNextActivity follows the current node's edge for an outcome and wraps
 * the target in ActivityMetaData, flagged final if listed. Equality compares the transitions,
 * start id, final list and shutdown id.
 */
namespace ActivitiesExecutor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    public class StateMachine : IEquatable<StateMachine>
    {   
        /// <summary>
        /// Keyed by activity id; AddTransition keeps each id unique, and every lookup in this class
        /// goes through TransitionInfo.
        /// </summary>
        private readonly Dictionary<string, Transition> _transitions;

        /// <summary>
        /// Empty until set, and StartActivity returns null while it is empty.
        /// </summary>
        private string _startActivityId;

        /// <summary>
        /// Order matters, because Equals compares this list with SequenceEqual; the setter stores
        /// the caller's list reference itself.
        /// </summary>
        private List<string> _finalActivitiesIds;

        /// <summary>
        /// Empty string means no shutdown activity is set, and ShutdownActivity then returns null.
        /// </summary>
        private string _shutdownActivityId;

        public StateMachine()
        {
            this._transitions = new Dictionary<string, Transition>();
            this._finalActivitiesIds = new List<string>();
            this._shutdownActivityId = string.Empty;
            this._startActivityId = string.Empty;
        }

        /// <summary>
        /// Write-only; the id must already be a key in _transitions, so AddTransition has to come
        /// first.
        /// </summary>
        public string StartActivityId
        {
            set
            {
                if (_transitions.ContainsKey(value) == false)
                {
                    throw new ArgumentException(string.Format(Strings.ActivityNotFoundMessage, value));
                }
            
                this._startActivityId = value;
            }
        }

        /// <summary>
        /// Resolves the activity on each read, so a start id whose node was later removed by
        /// RemoveActivity makes this throw ArgumentException from TransitionInfo.
        /// </summary>
        public ActivityMetaData StartActivity
        {
            get
            {
                if (string.IsNullOrEmpty(this._startActivityId))
                {
                    return null;
                }
                
                var isFinalActivity = _finalActivitiesIds.Contains(_startActivityId);
                return new ActivityMetaData(this._startActivityId, TransitionInfo(this._startActivityId).Activity, isFinalActivity);
            }
        }
        
        /// <summary>
        /// A single unknown id rejects the whole list and keeps the previous one; an empty list is
        /// accepted and makes no activity final.
        /// </summary>
        public List<string> FinalActivitiesIds
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                foreach (var finalActivityId in value)
                {
                    if (_transitions.ContainsKey(finalActivityId) == false)
                    {
                        throw new ArgumentException(string.Format(Strings.ActivityNotFoundMessage, finalActivityId));
                    }
                }

                _finalActivitiesIds = value;
            }
        }

        /// <summary>
        /// Checked against the final list rather than _transitions; since final ids were validated
        /// when set, this also implies the id is registered.
        /// </summary>
        public string ShutdownActivityId
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (_finalActivitiesIds.Contains(value) == false)
                {
                    throw new ArgumentException(Strings.ShutdownNotFinalMessage);
                }

                this._shutdownActivityId = value;
            }
        }

        /// <summary>
        /// The flag is looked up again here because FinalActivitiesIds may have been replaced after
        /// the shutdown id was set, in which case it comes out false.
        /// </summary>
        public ActivityMetaData ShutdownActivity
        {
            get
            {
                if (string.IsNullOrEmpty(this._shutdownActivityId))
                {
                    return null;
                }
                
                var isFinalActivity = _finalActivitiesIds.Contains(_shutdownActivityId);
                return new ActivityMetaData(this._shutdownActivityId, TransitionInfo(this._shutdownActivityId).Activity, isFinalActivity);
            }
        }

        /// <summary>
        /// Returns the live dictionary itself, so changes made through it skip the checks in
        /// AddTransition and RemoveActivity.
        /// </summary>
        [Obsolete]
        internal Dictionary<string, Transition> Transitions => _transitions;

        public CultureInfo CurrentCultureInfo { get; set; }

        /// <summary>
        /// Rejects duplicates with InvalidOperationException instead of replacing the node. Edge
        /// targets inside the given transition are not checked here, so they may name ids that are
        /// added later.
        /// </summary>
        public void AddTransition(string activityId, Transition transition)
        {
            if (string.IsNullOrEmpty(activityId))
            {
                throw new ArgumentNullException("activityId");
            }

            if (transition == null)
            {
                throw new ArgumentNullException("transition");
            }

            if (_transitions.ContainsKey(activityId))
            {
                throw new InvalidOperationException(string.Format(Strings.DuplicateTransitionMessage, activityId));
            }

            _transitions.Add(activityId, transition);
        }

        /// <summary>
        /// Both ends must already be registered. The edge is written on the stored Transition
        /// object, so GetNextActivity sees the change at once.
        /// </summary>
        public void ModifyTransition(string currentActivityId, TransitionType transitionType, string targetActivityId)
        {
            if (string.IsNullOrEmpty(currentActivityId))
            {
                throw new ArgumentNullException("currentActivityId");
            }

            if (string.IsNullOrEmpty(targetActivityId))
            {
                throw new ArgumentNullException("targetActivityId");
            }

            if (_transitions.ContainsKey(currentActivityId) == false)
            {
                throw new ArgumentException(string.Format(Strings.ActivityNotFoundMessage, currentActivityId));
            }

            if (_transitions.ContainsKey(targetActivityId) == false)
            {
                throw new ArgumentException(string.Format(Strings.ActivityNotFoundMessage, targetActivityId));
            }

            var transition = TransitionInfo(currentActivityId);
            transition.SetActivityIdForTransition(transitionType, targetActivityId);
        }

        /// <summary>
        /// Removes the node, then clears every remaining edge that targeted it. Start, final and
        /// shutdown ids are left unchanged.
        /// </summary>
        public void RemoveActivity(string activityId)
        {
            if (string.IsNullOrEmpty(activityId))
            {
                throw new ArgumentNullException("activityId");
            }

            if (_transitions.ContainsKey(activityId) == false)
            {
                throw new ArgumentException(string.Format(Strings.ActivityNotFoundMessage, activityId));
            }

            _transitions.Remove(activityId);
            foreach (var transition in _transitions.Values)
            {
                if (transition.OnSuccess == activityId)
                {
                    // Assigning null goes through Transition's setter, which removes the key, so
                    // GetNextActivity then throws for that outcome instead of returning a dangling
                    // id.
                    transition.OnSuccess = null;
                }

                if (transition.OnBatchSuccess == activityId)
                {
                    transition.OnBatchSuccess = null;
                }

                if (transition.OnFailure == activityId)
                {
                    transition.OnFailure = null;
                }
                
                if (transition.OnSkip == activityId)
                {
                    transition.OnSkip = null;
                }

                if (transition.OnRetry == activityId)
                {
                    transition.OnRetry = null;
                }

                if (transition.OnCancel == activityId)
                {
                    transition.OnCancel = null;
                }
            }
        }

        /// <summary>
        /// Example: if "A" has Success -&gt; "B" and "B" is in the final list, GetNextActivity("A",
        /// Success) returns ("B", B's activity, true). An unknown current id throws from
        /// TransitionInfo, and a missing edge throws NoTransitionForTypeMessage.
        /// </summary>
        public ActivityMetaData GetNextActivity(string currentActivityId, TransitionType transitionType)
        {
            var currentTransition = TransitionInfo(currentActivityId);
            var nextActivityId = currentTransition.GetActivityIdForTransition(transitionType);
            if (string.IsNullOrEmpty(nextActivityId))
            {
                throw new ArgumentException(string.Format(Strings.NoTransitionForTypeMessage, transitionType, currentActivityId));
            }

            // Get Activity.
            var recognizedTransition = TransitionInfo(nextActivityId);
            // TransitionInfo throws if the target id was never registered, which can happen
            // because AddTransition does not validate targets.
            var nextActivity = recognizedTransition.Activity;

            // Is last activity?
            var isFinalActivity = _finalActivitiesIds.Contains(nextActivityId);

            // Return Activty.
            return new ActivityMetaData(nextActivityId, nextActivity, isFinalActivity); 
        }

        /// <summary>
        /// The transition comparison follows dictionary enumeration order through SequenceEqual,
        /// and CurrentCultureInfo takes no part in it.
        /// </summary>
        public bool Equals(StateMachine other)
        {
            if (other == null)
            {
                return false;
            }

            var pairComparer = new TransitionPairComparer();
            return _transitions.SequenceEqual(other._transitions, pairComparer)
                && this._startActivityId == other._startActivityId
                && this._finalActivitiesIds.SequenceEqual(other._finalActivitiesIds)
                && this._shutdownActivityId == other._shutdownActivityId; 
        }

        /// <summary>
        /// Every read of a node passes through here, turning a missing key into ArgumentException
        /// with ActivityNotFoundMessage.
        /// </summary>
        private Transition TransitionInfo(string activityId)
        {
            if (this._transitions.TryGetValue(activityId, out var transition))
            {
                return transition;
            }
            
            throw new ArgumentException(string.Format(Strings.ActivityNotFoundMessage, activityId));
        }

        /// <summary>
        /// Pairs are equal when their keys match and their Transitions have the same edges; the
        /// hash uses only the key, which stays consistent because equal pairs share a key.
        /// </summary>
        private class TransitionPairComparer : IEqualityComparer<KeyValuePair<string, Transition>>
        {
            public bool Equals(KeyValuePair<string, Transition> x, KeyValuePair<string, Transition> y)
            {
                if (x.Key.Equals(y.Key))
                {
                    return x.Value.Equals(y.Value);
                }

                return false;
            }

            public int GetHashCode(KeyValuePair<string, Transition> obj)
            {
                return obj.Key == null ? 0 : obj.Key.GetHashCode();
            }
        }
    }
}
