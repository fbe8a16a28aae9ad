/*
 * Builds a tree of timed segments through chained calls and plays it as a coroutine. Each frame it
 * feeds every segment's eased progress to the attached calculators and raises enter, time, repeat
 * and exit events. The root anim holds states that play one after another, and each state may be
 * preceded by a blend. States and blends hold time entries that play side by side, and each time
 * entry holds props that play in sequence. Builder methods move a cursor, tweenCurrent, which the
 * Set modifiers write to. Starting resets the tree, totals durations bottom-up, maps each node to
 * a window of the main 0..1 progress top-down, then advances that progress each frame, updates
 * every node against its window and raises the queued events once the pass over the tree is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Utilities.Tween
{
    /// <summary>
    /// Every public Set and Get method returns this instance so calls chain; start, pause and the
    /// running check come from the DEScoroutine base.
    /// </summary>
    public class DEStween : DEScoroutine
    {
        #region DEStween.Class

        /// <summary>
        /// One node of the tree; the subclasses add no members, and their type alone decides how
        /// SetTotal, SetNorm and GetData treat a node.
        /// </summary>
        private class DEStweenBase
        {
            #region DEStweenBase.Property
            
            public    Enum                         name               = null        ;
            public    int                          index                            ;
            /// <summary>
            /// Number of passes: 1 by default and -1 for endless. 0 and 1 both give a single pass,
            /// because SetTotal and SetUpdate only act on values above 1.
            /// </summary>
            public    int                          repeat                     = 1   ;
            
            /// <summary>
            /// Local progress of this node within its own window, from 0 at enter to 1 at exit.
            /// </summary>
            public    float                        norm                             ;
            /// <summary>
            /// norm after the loop, ease and reverse steps of SetPublish; this is the value
            /// listeners receive.
            /// </summary>
            public    float                        normValue                        ;
            public    float                        normDelay                        ;
            /// <summary>
            /// Start and end of this node's window on the main 0..1 progress, set by SetNorm and
            /// moved forward on each repeat.
            /// </summary>
            public    float                        normStart                        ;
            public    float                        normEnd                          ;
            /// <summary>
            /// True until a duration is set explicitly; while true, SetTotal derives the duration
            /// from the children.
            /// </summary>
            public    bool                         durationCalc               = true;
            public    float                        duration                         ;
            /// <summary>
            /// When both bounds are set, SetTotal draws a fresh random duration in this range on
            /// every reset.
            /// </summary>
            public    float?                       durationMin                      ;
            public    float?                       durationMax                      ;
            public    float                        delay                            ;
            /// <summary>
            /// When both bounds are set, SetTotal draws a fresh random delay in this range on every
            /// reset, replacing delay.
            /// </summary>
            public    float?                       delayMin                         ;
            public    float?                       delayMax                         ;
            /// <summary>
            /// Passes finished so far; compared against repeat in SetUpdate.
            /// </summary>
            public    int                          repeatCount                      ;
            /// <summary>
            /// Phase offset of the loop curve, in fractions of a cycle.
            /// </summary>
            public    float                        shift                            ;
            /// <summary>
            /// delay plus duration, multiplied by repeat when repeat is above 1; the room this node
            /// takes in its parent.
            /// </summary>
            public    float                        total                            ;
            
            public    bool                         loop                             ;
            public    bool                         reverse                          ;
            public    DESeasingMethod              ease                             ;

            /// <summary>
            /// Calculators that receive normValue through SetApply, plus SetInit when the node
            /// enters.
            /// </summary>
            public    List<iDEStweenCalc>          listen                           ;            
            /// <summary>
            /// States under the anim, time entries under a state or blend, props under a time
            /// entry.
            /// </summary>
            public    List<DEStweenBase>           children           = new List<DEStweenBase>();
            
            /// <summary>
            /// Blend attached to a state; it is not among the state's children and is reached only
            /// through tweenSelect and SetReset.
            /// </summary>
            public    DEStweenBlend                blend                            ;
            /// <summary>
            /// Set once OnEnter, and then OnExit, has been handled for the current pass; SetReset
            /// clears both.
            /// </summary>
            public    bool                         enter                            ;
            public    bool                         exit                             ;

            public    List<DEStweenEvent>          time                             ;
            /// <summary>
            /// normValues already handed to listeners during the current frame. SetUpdate clears it
            /// each frame, so a value reached twice in one frame is applied once.
            /// </summary>
            public    List<float>                  applied                          ;

            /// <summary>
            /// Used by SetDebug; a duration shown in brackets is one derived from the children
            /// rather than set explicitly.
            /// </summary>
            public override string ToString()
            {
                return GetType().ToString() + 
                       (name == null ? String.Empty : ", name: " + name) + 
                       ", index: " + index + 
                       ", duration: " + (durationCalc ? ("[" + duration + "]") : duration.ToString()) + 
                       ", delay: " + delay + 
                       ", repeat: " + repeat + 
                       ", total: " + total +
                       ", start: " + normStart +
                       ", end: " + normEnd;                       
            }
            #endregion
        }

        private class DEStweenAnim : DEStweenBase
        {
            #region DEStweenAnim.Property

            #endregion
        }

        private class DEStweenState : DEStweenBase
        {
            #region DEStweenState.Property

            #endregion
        }

        private class DEStweenBlend : DEStweenBase
        {
            #region DEStweenBlend.Property

            #endregion
        }

        private class DEStweenTime : DEStweenBase
        {
            #region DEStweenTime.Property

            #endregion
        }

        private class DEStweenProp : DEStweenBase
        {
            #region DEStweenProp.Property

            #endregion
        }

        /// <summary>
        /// A timed event on a node. SetEvent sets either time (seconds into the node) or norm
        /// (local progress), and the other stays at -1.
        /// </summary>
        private class DEStweenEvent
        {
            #region DEStweenEvent.Property
            
            public    float                        time                       = -1  ;
            public    float                        norm                       = -1  ;
            public    Enum                         value                            ;

            /// <summary>
            /// Set when the event has been queued, so it fires once per pass; SetReset clears it.
            /// </summary>
            public    bool                         dispatch                   = false; 

            #endregion
        }

        #endregion

        #region DEStween.Event

        /// <summary>
        /// Raised when a node's window is entered. All four events are raised from Tween after the
        /// whole tree has been updated for the frame, in the order they were queued.
        /// </summary>
        public event DESrefererDelegate<DEStween, DEStweenData> OnEnterEvent;

        public event DESrefererDelegate<DEStween, DEStweenData> OnTimeEvent;

        /// <summary>
        /// Raised when a node starts another pass of its repeat.
        /// </summary>
        public event DESrefererDelegate<DEStween, DEStweenData> OnRepeatEvent;

        /// <summary>
        /// Raised when a node's window is left; its final value is applied in the same step.
        /// </summary>
        public event DESrefererDelegate<DEStween, DEStweenData> OnExitEvent;

        #endregion

        #region DEStween.Property

        private DEStweenAnim                        tweenAnim                               ;
        private DEStweenState                       tweenState                              ;
        private DEStweenBlend                       tweenBlend                              ;
        private DEStweenTime                        tweenTime                               ;
        private DEStweenProp                        tweenProp                               ;
        /// <summary>
        /// Cursor that SetDuration, SetDelay, SetEase and the other modifiers write to; the Set and
        /// Get builders move it.
        /// </summary>
        private DEStweenBase                        tweenCurrent                            ;
        /// <summary>
        /// Main progress of the whole run, 0 to 1, advanced each frame by tweenGetter.
        /// </summary>
        private float                               tweenNorm                               ;
        /// <summary>
        /// Start progress requested while not running; consumed and cleared when Tween or SetFirst
        /// begins.
        /// </summary>
        private float?                              tweenShift                              ;
        /// <summary>
        /// Anim duration in seconds, copied in SetReset; every window and the per-frame step are
        /// divided by it.
        /// </summary>
        private float                               tweenDuration                           ;
        private DEStweenGetterNorm                  tweenGetter                             ;
        /// <summary>
        /// True only while OnEnd restarts the anim for another of its repeats, so OnStart keeps the
        /// anim's repeat count.
        /// </summary>
        private bool                                tweenRepeat                             ;

        /// <summary>
        /// States chosen to play, each with its blend placed just before it; the anim walks this
        /// list instead of its children.
        /// </summary>
        private List<DEStweenBase>                  tweenSelect                             ;
        /// <summary>
        /// Set by SetRestart while running; OnEnd starts again if no repeat has taken that end
        /// first.
        /// </summary>
        private bool                                tweenRestart                            ;

        /// <summary>
        /// Transform bound to listeners added after it is set; when null, this component's own
        /// transform is used.
        /// </summary>
        private Transform                           tweenTrans                              ;
        /// <summary>
        /// Events queued during one frame's tree update.
        /// </summary>
        private List<DESreferer<DEStween, DEStweenData>> tweenPublish                       ;
        /// <summary>
        /// Frames processed in the current run; GetDelta holds the progress still while this is 0.
        /// </summary>
        private int                                 tweenFrames                             ;

        #endregion

        #region DEStween.Awake

        /// <summary>
        /// Installs the Tween enumerable and GetDelta as the progress source, hooks the base start
        /// and end events, and creates the root anim as the initial cursor.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            SetYield(Tween());
            
            SetGetter(GetDelta);

            // OnStart and OnEnd handle the anim's own repeat, which SetUpdate cannot, because it
            // only repeats nodes while main progress is below 1.
            OnStartEvent += OnStart;
            OnEndEvent += OnEnd;

            tweenAnim = new DEStweenAnim();
            tweenCurrent = tweenAnim;
        }

        #endregion

        #region DEStween.Anim

        /// <summary>
        /// Moves the cursor back to the root so the modifiers apply to the whole anim.
        /// </summary>
        public DEStween GetAnim()
        {
            tweenCurrent = tweenAnim;
            return this;
        }

        #endregion

        #region DEStween.State

        /// <summary>
        /// Appends a new unnamed state after the existing ones. Its index is its position in the
        /// anim's children, which SetSelect(int) and OnEnd use to find it again. Clearing the time
        /// and prop cursors makes following SetTime and SetProp calls attach under this state.
        /// </summary>
        public DEStween SetState()
        {
            tweenState = new DEStweenState();
          
            tweenCurrent = tweenState;
            tweenCurrent.index = tweenAnim.children.Count;
            tweenTime = null;
            tweenProp = null;

            tweenAnim.children.Add(tweenState);
          
            return this;
        }

        /// <summary>
        /// Reuses the state with this name if one exists, otherwise appends a new one with that
        /// name. tweenState is cleared first because a failed GetState leaves it untouched, so the
        /// null check detects the miss.
        /// </summary>
        public DEStween SetState(Enum stateName)
        {
            tweenState = null;            
            GetState(stateName);
            if(tweenState == null)
            {
                SetState();
                tweenState.name = stateName;
            }
         
            return this;
        }

        public DEStween SetState(float stateDuration)
        {
            SetState();
            SetDuration(stateDuration);
            return this;
        }

        /// <summary>
        /// Selects the first state whose name equals stateName; a null name matches only unnamed
        /// states. If nothing matches, the cursor and tweenState stay as they were.
        /// </summary>
        public DEStween GetState(Enum stateName = null)
        {
            foreach(DEStweenState tweenState in tweenAnim.children)
            {
                if((stateName == null && tweenState.name == null) || (stateName != null && stateName.Equals(tweenState.name)))
                {                  
                    this.tweenState = tweenState;
                    tweenCurrent = this.tweenState;                    
                    tweenTime = null;
                    tweenProp = null;
                    return this;
                }
            }
            return this;
        }

        #endregion

        #region DEStween.Blend

        /// <summary>
        /// Creates a blend for the current state, creating a state first if none exists, and
        /// replaces any blend the state already had. The blend becomes the cursor, so a following
        /// SetTime attaches under it rather than under the state.
        /// </summary>
        public DEStween SetBlend()
        {
            if(tweenState == null)
            {
                SetState();
            }

            tweenBlend = new DEStweenBlend();
           
            tweenCurrent = tweenBlend;
            tweenCurrent.index = 0;            
            tweenTime = null;
            tweenProp = null;

            tweenState.blend = tweenBlend;

            return this;
        }

        public DEStween SetBlend(float stateDuration)
        {
            SetBlend();
            SetDuration(stateDuration);
            return this;
        }

        /// <summary>
        /// Makes the last created blend the cursor again.
        /// </summary>
        public DEStween GetBlend()
        {
            tweenCurrent = tweenBlend;            
            tweenTime = null;
            tweenProp = null;
            return this;
        }

        #endregion

        #region DEStween.Time

        /// <summary>
        /// Appends a time entry under the current blend when the cursor is a blend, otherwise under
        /// the current state, creating a state if there is none. Time entries under one parent run
        /// in parallel, so the parent's derived duration is the longest of them.
        /// </summary>
        public DEStween SetTime()
        {
            bool isBlend = tweenCurrent is DEStweenBlend;
            if(!isBlend && tweenState == null)
            {
                SetState();
            }

            tweenTime = new DEStweenTime();
         
            tweenCurrent = tweenTime;
            // Under a blend the index stays 0; under a state it is the entry's position among the
            // state's children.
            tweenCurrent.index = !isBlend ? tweenState.children.Count : 0;            
            tweenProp = null;

            if(isBlend)
            {
                tweenBlend.children.Add(tweenTime);
            }
            else
            {
                tweenState.children.Add(tweenTime);
            }

            return this;
        }

        /// <summary>
        /// Reuses the named time entry when found, which may also switch tweenState to its parent;
        /// otherwise creates one at the current position.
        /// </summary>
        public DEStween SetTime(Enum timeName)
        {
            tweenTime = null;
            GetTime(timeName);
            if(tweenTime == null)
            {
                SetTime();
                tweenTime.name = timeName;
            }           
     
            return this;
        }

        public DEStween SetTime(float timeDuration)
        {
            SetTime();
            SetDuration(timeDuration);
            return this;
        }

        /// <summary>
        /// timeDelay is the seconds between the start of the entry's slot in its parent and its
        /// window.
        /// </summary>
        public DEStween SetTime(float timeDuration, float timeDelay)
        {
            SetTime(timeDuration);
            tweenTime.delay = timeDelay;
            return this;
        }

        /// <summary>
        /// Searches the time entries of each state in order and selects the first match, moving
        /// tweenState to its parent; entries under blends are not part of this search.
        /// </summary>
        public DEStween GetTime(Enum timeName = null)
        {
            foreach(DEStweenState tweenState in tweenAnim.children)
            {
                foreach(DEStweenTime tweenTime in tweenState.children)
                {
                    if((timeName == null && tweenTime.name == null) || (timeName != null && timeName.Equals(tweenTime.name)))
                    {                     
                        this.tweenState = tweenState;
                        this.tweenTime = tweenTime;
                        tweenCurrent = this.tweenTime;                        
                        tweenProp = null;
                        return this;
                    }
                }
            }
            return this;
        }        

        #endregion

        #region DEStween.Prop

        /// <summary>
        /// Appends a prop under the current time entry, creating one if needed; props under one
        /// time entry play one after another.
        /// </summary>
        public DEStween SetProp()
        {
            if(tweenTime == null)
            {
                SetTime();
            }

            tweenProp = new DEStweenProp();
           
            tweenCurrent = tweenProp;
            tweenCurrent.index = tweenTime.children.Count;

            tweenTime.children.Add(tweenProp);

            return this;
        }

        /// <summary>
        /// Reuses the named prop or creates one under the current time entry.
        /// </summary>
        public DEStween SetProp(Enum propName)
        {
            tweenProp = null;

            GetProp(propName);

            if(tweenProp == null)
            {
                SetProp();
                tweenProp.name = propName;
            }
            return this;
        }

        public DEStween SetProp(float propDuration)
        {
            SetProp();
            SetDuration(propDuration);
            return this;
        }

        public DEStween SetProp(float propDuration, float propDelay)
        {
            SetProp(propDuration);
            tweenProp.delay = propDelay;
            return this;
        }

        /// <summary>
        /// Searches states, then their time entries, then their props, selecting the first matching
        /// prop and moving the state and time cursors to its parents.
        /// </summary>
        public DEStween GetProp(Enum propName = null)
        {
            foreach(DEStweenState tweenState in tweenAnim.children)
            {
                foreach(DEStweenTime tweenTime in tweenState.children)
                {
                    foreach(DEStweenProp tweenProp in tweenTime.children)
                    {
                        if((propName == null && tweenProp.name == null) || (propName != null && propName.Equals(tweenProp.name)))
                        {

                            this.tweenState = tweenState;
                            this.tweenTime = tweenTime;
                            this.tweenProp = tweenProp;
                            tweenCurrent = this.tweenProp;
                            return this;
                        }
                    }
                }
            }
            return this;
        }


        #endregion

        #region DEStween.Main

        /// <summary>
        /// Renames whatever node the cursor points at.
        /// </summary>
        public DEStween SetEnum(Enum stateName)
        {
            tweenCurrent.name = stateName;
            return this;
        }

        /// <summary>
        /// Fixes the cursor node's duration in seconds, so SetTotal no longer derives it from the
        /// children.
        /// </summary>
        public DEStween SetDuration(float paramDuration)
        {
            tweenCurrent.duration = paramDuration;
            tweenCurrent.durationCalc = false;
            return this;
        }

        /// <summary>
        /// Gives the cursor node a random duration in seconds, drawn again by SetTotal on every
        /// reset; this also stops derivation from the children.
        /// </summary>
        public DEStween SetDuration(float minValue, float maxValue)
        {
            tweenCurrent.durationMin = minValue;
            tweenCurrent.durationMax = maxValue;
            tweenCurrent.durationCalc = false;
            return this;
        }

        /// <summary>
        /// Seconds between the start of the node's slot in its parent and the start of its window.
        /// </summary>
        public DEStween SetDelay(float paramDelay)
        {
            tweenCurrent.delay = paramDelay;
            return this;
        }

        /// <summary>
        /// Random delay range; once set, it overrides the fixed delay on every reset.
        /// </summary>
        public DEStween SetDelay(float minValue, float maxValue)
        {
            tweenCurrent.delayMin = minValue;
            tweenCurrent.delayMax = maxValue;
            return this;
        }

        /// <summary>
        /// The default of -1 repeats endlessly; see the repeat field for how other values count.
        /// </summary>
        public DEStween SetRepeat(int repeatTime = -1)
        {
            tweenCurrent.repeat = repeatTime;
            return this;
        }

        /// <summary>
        /// Turns the final value into 1 minus itself, after looping and easing.
        /// </summary>
        public DEStween SetReverse(bool paramReverse = true)
        {
            tweenCurrent.reverse = paramReverse;
            return this;
        }

        /// <summary>
        /// SetPublish calls the easing method with 0, 1, the progress and 1.
        /// </summary>
        public DEStween SetEase(DESeasingMethod paramEase)
        {
            tweenCurrent.ease = paramEase;
            return this;
        }

        /// <summary>
        /// Replaces the linear value with a sine curve that goes from 0 up to 1 and back over one
        /// pass. With shift 0, norm 0 maps to 0, norm 0.5 to 1 and norm 1 to 0; a shift of 0.25
        /// starts the curve at 0.5.
        /// </summary>
        public DEStween SetLoop(float paramShift = 0)
        {
            tweenCurrent.loop = true;
            tweenCurrent.shift = paramShift;
            return this;
        }      

        /// <summary>
        /// Adds calculators to the cursor node and binds each one to this tween and to a transform.
        /// The transform is captured now, so SetTrans must come before SetListen to reach these
        /// calculators.
        /// </summary>
        public DEStween SetListen(params iDEStweenCalc[] paramCalc)
        {
            if(tweenCurrent.listen == null)
            {
                tweenCurrent.listen = new List<iDEStweenCalc>();
            }

            foreach(var calc in paramCalc)
            {
                tweenCurrent.listen.Add(calc);
                calc.SetTween(this);
                calc.SetTrans((tweenTrans != null) ? tweenTrans : transform);
            }
            return this;
        }

        /// <summary>
        /// Returns null when the node has no calculators; an index outside the list throws from the
        /// list indexer.
        /// </summary>
        public iDEStweenCalc GetListen(int calcIndex)
        {
            if(tweenCurrent.listen == null)
            {
                return null;
            }
            
            return tweenCurrent.listen[calcIndex];
        }

        /// <summary>
        /// Adds an event to the cursor node that fires once per pass. paramTime is seconds into the
        /// node, or local progress when isNorm is true. On a 2 second node, SetEvent(0.5f) fires
        /// once the node's norm reaches 0.25.
        /// </summary>
        public DEStween SetEvent(float paramTime, Enum paramValue = null, bool isNorm = false)
        {
            if(tweenCurrent.time == null)
            {
                tweenCurrent.time = new List<DEStweenEvent>();
            }

            var tweenEvent = new DEStweenEvent();
            if(!isNorm)
            {
                tweenEvent.time = paramTime;
            }
            else
            {
                tweenEvent.norm = paramTime;
            }
            tweenEvent.value = paramValue;
            tweenCurrent.time.Add(tweenEvent);
            return this;
        }

        #endregion
         
        #region DEStween.Setter

        /// <summary>
        /// Prepares the tree for a run. Without an earlier selection, only the first state is
        /// selected. It then clears flags and repeat counts, computes totals bottom-up, and maps
        /// windows using the anim's duration as the unit.
        /// </summary>
        public DEStween SetReset()
        {
            GetAnim();
            if(tweenSelect == null)
            {
                SetSelect(0);
            }

            SetReset(tweenAnim);
            SetTotal(tweenAnim);
            
            // Read after SetTotal, which may draw new random durations, and before SetNorm, which
            // divides every window by it.
            tweenDuration = tweenAnim.duration;            
            SetNorm(tweenAnim);
           
            return this;
        }

        /// <summary>
        /// Replaces the function that returns each frame's main progress; Awake installs GetDelta.
        /// </summary>
        public DEStween SetGetter(DEStweenGetterNorm paramGetter)
        {
            tweenGetter = paramGetter;
            return this;
        }

        #endregion

        #region DEStween.Setter

        /// <summary>
        /// While running, jumps the main progress directly, and the next GetDelta steps on from
        /// there; otherwise stores it as the start point of the next run.
        /// </summary>
        public DEStween SetNorm(float paramNorm)
        {
            if(IsRunning())
            {
                tweenNorm = paramNorm;
            }
            else
            {
               tweenShift = paramNorm;
            }
            
            return this;
        }

        /// <summary>
        /// Chooses which states play, pausing a running tween first. With no arguments, every state
        /// is selected; otherwise the listed indexes are taken in the given order and those out of
        /// range are skipped. Each state's blend goes just before it, and a repeated index adds the
        /// state twice.
        /// </summary>
        public DEStween SetSelect(params int[] stateList)
        {
            if(IsRunning())
            {
                SetPause();
            }
            
            tweenSelect = new List<DEStweenBase>();
            if(stateList.Length == 0)
            {
                foreach(var tweenState in tweenAnim.children)
                {
                    if(tweenState.blend != null)
                    {
                        tweenSelect.Add(tweenState.blend);
                    }
                    tweenSelect.Add(tweenState);
                }
              
                return this;
            }

            foreach(var stateIndex in stateList)
            {
                if(stateIndex < 0 || stateIndex >= tweenAnim.children.Count)
                {
                    continue;
                }

                var tween = tweenAnim.children[stateIndex];                
                if(tween.blend != null)
                {
                    tweenSelect.Add(tween.blend);
                }
                tweenSelect.Add(tween);
            }
          
            return this;
        }

        /// <summary>
        /// Same as the index version, but matches states by name: every state whose name equals a
        /// listed value is added, in the order of the list and then of the anim's children.
        /// </summary>
        public DEStween SetSelect(params Enum[] stateList)
        {
            if(IsRunning())
            {
                SetPause();
            }
            
            tweenSelect = new List<DEStweenBase>();
            if(stateList.Length == 0)
            {
                foreach(var tweenState in tweenAnim.children)
                {
                    if(tweenState.blend != null)
                    {
                        tweenSelect.Add(tweenState.blend);
                    }
                    tweenSelect.Add(tweenState);
                }
              
                return this;
            }

            foreach(var state in stateList)
            {
                foreach(var tween in tweenAnim.children)
                {
                    if(!state.Equals(tween.name))
                    {
                        continue;
                    }

                    if(tween.blend != null)
                    {
                        tweenSelect.Add(tween.blend);
                    }
                    tweenSelect.Add(tween);
                }
            }
        
            return this;
        }

        #endregion

        #region DEStween.Start

        /// <summary>
        /// Pauses a running tween, rebuilds the tree, and starts the base coroutine only if at
        /// least one state is selected.
        /// </summary>
        public DEStween SetStart()
        {
            if(IsRunning())
            {
                SetPause();
            }

            SetReset();
            if(tweenSelect.Count > 0)
            {                
                base.SetStart();
            }
            return this;
        }

        /// <summary>
        /// Evaluates the tree once at the start progress without starting the coroutine, so
        /// listeners receive their first values. Because the start shift is consumed here, a later
        /// start begins from 0.
        /// </summary>
        public DEStween SetFirst()
        {
            if(IsRunning())
            {
                SetPause();
            }

            SetReset();
            if(tweenSelect.Count > 0)
            {
                tweenNorm = (tweenShift != null) ? (float)tweenShift : 0;
                tweenShift = null;
                // The events gathered here are not raised: the start raises them again.
                tweenPublish = new List<DESreferer<DEStween, DEStweenData>>();
                SetUpdate(tweenAnim);
            }
            return this;
        }

        /// <summary>
        /// Starts at once when idle; while running, the restart is deferred to OnEnd.
        /// </summary>
        public DEStween SetRestart()
        {
            if(!IsRunning())
            {
                SetStart();
            }
            else
            {
                tweenRestart = true;
            }
            
            return this;
        }

        #endregion        

        #region DEStween.Trans

        public DEStween SetTrans(Transform paramTrans)
        {
            tweenTrans = paramTrans;
            return this;
        }

        /// <summary>
        /// Uses the child at this index of this object's transform; an index past the last child
        /// leaves the target unchanged.
        /// </summary>
        public DEStween SetTrans(int paramIndex)
        {
            if(transform.childCount > paramIndex)
            {
                tweenTrans = transform.GetChild(paramIndex);                
            }
            return this;
        }

        /// <summary>
        /// Looks the target up among this object's children by name through DEStransform.
        /// </summary>
        public DEStween SetTrans(string paramName)
        {
            tweenTrans = DEStransform.Children(transform, paramName);
            return this;
        }

        /// <summary>
        /// Uses the enum value's name as the child name.
        /// </summary>
        public DEStween SetTrans(Enum paramName)
        {
            SetTrans(paramName.ToString());

            return this;
        }

        #endregion

        #region DEStween.Debug

        /// <summary>
        /// Logs the cursor node and, by default, every node below it.
        /// </summary>
        public DEStween SetDebug(bool debugRecursive = true)
        {
            SetDebug(tweenCurrent, debugRecursive);
            return this;
        }

        #endregion

        #region DEStween.Getter

        public float GetNorm()
        {
            return tweenNorm;
        }

        #endregion

        #region DEStween.Tween

        /// <summary>
        /// Coroutine body that starts at the stored shift or 0. Each frame it takes the new main
        /// progress, updates the tree, then calls the one handler matching each queued event. The
        /// frame that reaches 1 is still updated before the loop ends. With a 2 second anim and 0.5
        /// second frames, updates run at 0, 0.25, 0.5, 0.75 and 1.
        /// </summary>
        private IEnumerable Tween()
        {
            tweenNorm = (tweenShift != null) ? (float)tweenShift : 0;
            tweenShift = null;            
            
            tweenFrames = 0;
            while(tweenNorm < 1)
            {                
                tweenNorm = tweenGetter.Invoke();   
                // A fresh queue each frame; SetUpdate and SetPublish add to it while walking the
                // tree.
                tweenPublish = new List<DESreferer<DEStween, DEStweenData>>();
                
                SetUpdate(tweenAnim);

                foreach(var data in tweenPublish)
                {
                    if(DEStweenEvents.OnEnter.Equals(data.type) && OnEnterEvent != null)
                    {
                        OnEnterEvent(data);
                    }
                    else if(DEStweenEvents.OnRepeat.Equals(data.type) && OnRepeatEvent != null)
                    {
                        OnRepeatEvent(data);
                    }
                    else if(DEStweenEvents.OnTime.Equals(data.type) && OnTimeEvent != null)
                    {
                        OnTimeEvent(data);
                    }
                    else if(DEStweenEvents.OnExit.Equals(data.type) && OnExitEvent != null)
                    {
                        OnExitEvent(data);
                    }
                }
                tweenFrames++;

                yield return new WaitForEndOfFrame();
            }
            tweenNorm = 1;
        }

        /// <summary>
        /// Updates one node against the main progress, then its children, in a fixed order: exit,
        /// repeat, enter, then in-window progress and time events. Exit comes before enter so a
        /// repeating node can leave its old pass and enter the next within the same frame.
        /// </summary>
        private void SetUpdate(DEStweenBase tweenObject)
        {
            try
            {
                tweenObject.applied = new List<float>();

                float duration = tweenObject.duration / tweenDuration;
                // Passing the end for the first time applies the final value, norm 1, and queues
                // OnExit.
                if(tweenNorm >= tweenObject.normEnd && !tweenObject.exit)
                {
                    tweenObject.norm = 1;                                        
                    tweenObject.exit = true;
                    SetPublish(tweenObject, DEStweenEvents.OnExit);
                }
                // Repeats are handled only below main progress 1; at the very end the anim
                // finishes instead.
                if(tweenNorm >= tweenObject.normEnd && tweenNorm < 1)
                {                    
                    // The count rises when a pass ends, and the pass restarts only if passes
                    // remain. With repeat 3, the first two ends raise the count to 1 and 2 and
                    // restart; the third raises it to 3 and stops, giving three passes.
                    if(tweenObject.repeat == -1 || (tweenObject.repeat > 1 && tweenObject.repeat > tweenObject.repeatCount) )
                    {
                        ++tweenObject.repeatCount;
                        if(tweenObject.repeat == -1 || (tweenObject.repeat > 1 && tweenObject.repeat > tweenObject.repeatCount) )
                        {
                            if(OnRepeatEvent != null)
                            {
                                var tweenData = GetData(tweenObject);
                                tweenData.time = -1;
                                tweenData.norm = -1;
                                tweenPublish.Add( new DESreferer<DEStween, DEStweenData>(DEStweenEvents.OnRepeat, this, tweenData));
                            }

                            // Clears the enter, exit and event flags of the node and its subtree
                            // but keeps the counts. It then moves the window so the next pass
                            // begins at the old end plus the node's delay.
                            SetReset(tweenObject, false);
                            SetNorm(tweenObject, tweenObject.normEnd);
                        }
                    }
                }
                // Entering applies norm 0, which also triggers SetInit on the listeners, and
                // queues OnEnter.
                if(tweenNorm >= tweenObject.normStart && !tweenObject.enter)
                {
                    tweenObject.norm = 0;                              
                    tweenObject.enter = true;
                    SetPublish(tweenObject, DEStweenEvents.OnEnter);
                }
                if(tweenNorm >= tweenObject.normStart && tweenNorm <= tweenObject.normEnd && !tweenObject.exit)
                {
                    // duration here is the node's share of the anim, so norm is local progress. A
                    // 3 second node in a 5 second anim gives 0.6; with normStart 0.4, main
                    // progress 0.7 gives norm 0.5.
                    tweenObject.norm = (tweenNorm - tweenObject.normStart) / duration;                    
                    SetPublish(tweenObject);

                    if(OnTimeEvent != null && tweenObject.time != null && tweenObject.time.Count > 0)
                    {
                        foreach(var tweenEvent in tweenObject.time)
                        {
                            if(!tweenEvent.dispatch)
                            {
                                // Fires when local progress reaches a norm event, or when elapsed
                                // seconds in the node reach a time event; the dispatch flag keeps
                                // it to once per pass.
                                if(tweenEvent.norm != -1 && tweenObject.norm >= tweenEvent.norm || tweenEvent.time != -1 && tweenObject.norm * tweenObject.duration >= tweenEvent.time)
                                {
                                    tweenEvent.dispatch = true;
                                    var tweenData = GetData(tweenObject);
                                    // Fills whichever of time and norm the event did not specify
                                    // from the other; a 0.5 second event on a 2 second node
                                    // reports norm 0.25.
                                    if(tweenEvent.time != -1)
                                    {
                                        tweenData.time = tweenEvent.time;
                                        tweenData.norm = tweenEvent.time / tweenObject.duration;
                                    }
                                    else if(tweenEvent.norm != -1)
                                    {
                                        tweenData.norm = tweenEvent.norm;
                                        tweenData.time = tweenEvent.norm * tweenObject.duration;
                                    }
                                    tweenData.value = tweenEvent.value;
                                    tweenPublish.Add( new DESreferer<DEStween, DEStweenData>(DEStweenEvents.OnTime, this, tweenData));
                                }
                            }
                        }
                    }
                }

                // The anim walks the selection, so unselected states and their subtrees are never
                // updated; other nodes walk their children.
                var tweenList = (tweenObject is DEStweenAnim) ? tweenSelect : tweenObject.children;
                foreach(var tweenChild in tweenList)
                {
                    SetUpdate(tweenChild);
                }
            }
            catch(Exception e)
            {
                // An exception ends this node's update and its remaining children's, but the
                // caller's loop goes on with the next sibling.
                Debug.Log("DEStween.SetUpdate() Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Computes normValue from norm through the loop curve, the easing method and reversal, in
        /// that order. It queues an enter or exit event when given one, then hands the value to the
        /// listeners. At a window edge, main progress is pinned to that edge for the call, so
        /// anything reading GetNorm, such as a listener bound by SetListen, sees the edge rather
        /// than an overshot frame value.
        /// </summary>
        private void SetPublish(DEStweenBase tweenObject, Enum tweenEvent = null)
        {          
            tweenObject.normValue = tweenObject.norm;
            if(tweenObject.loop)
            {            
                tweenObject.normValue = (Mathf.Sin(2 * Mathf.PI * (tweenObject.normValue + 0.75f + tweenObject.shift)) / 2) + 0.5f;
            }

            if(tweenObject.ease != null)
            {
                tweenObject.normValue = tweenObject.ease(0.0f, 1.0f, tweenObject.normValue, 1.0f); 
            }
            
            if(tweenObject.reverse)
            {
                tweenObject.normValue = 1 - tweenObject.normValue;
            }

            float mainValue = tweenNorm;
            if(tweenObject.norm == 0)
            {
                tweenNorm = tweenObject.normStart;
            }
            else if(tweenObject.norm == 1)
            {
                tweenNorm = tweenObject.normEnd;
            }

            if(tweenEvent != null)
            {
                if(DEStweenEvents.OnEnter.Equals(tweenEvent) && OnEnterEvent != null)
                {
                    tweenPublish.Add( new DESreferer<DEStween, DEStweenData>(DEStweenEvents.OnEnter, this, GetData(tweenObject)));
                }
                else if(DEStweenEvents.OnExit.Equals(tweenEvent) && OnExitEvent != null)
                {
                    tweenPublish.Add( new DESreferer<DEStween, DEStweenData>(DEStweenEvents.OnExit, this, GetData(tweenObject)));
                }
            }

            // A value already applied to this node in the current frame is skipped, so SetInit and
            // SetApply run once for it. An example is the 0 of an enter followed by an in-window
            // update at exactly the start.
            if (tweenObject.applied.IndexOf(tweenObject.normValue) == -1)
            {
                if (tweenObject.listen != null)
                {
                    foreach (var tweenCalc in tweenObject.listen)
                    {
                        if (tweenObject.norm == 0)
                        {
                            tweenCalc.SetInit();
                        }
                        
                        tweenCalc.SetApply(tweenObject.normValue);
                    }
                }
            
                tweenObject.applied.Add(tweenObject.normValue);
            }

            // Restores the frame's main progress after any pinning above.
            if(tweenNorm != mainValue)
            {
                tweenNorm = mainValue;
            }
        }

        /// <summary>
        /// Computes total bottom-up. A node without an explicit duration takes the longest total
        /// among its time-entry children plus the sum of any other children. A time entry with
        /// props of totals 1 and 2 gets 3; a state holding time entries of 3 and 2 gets 3; an anim
        /// selecting that state after a blend of total 1 gets 4.
        /// </summary>
        private void SetTotal(DEStweenBase tweenObject)
        {
            var tweenList = (tweenObject is DEStweenAnim) ? tweenSelect : tweenObject.children;
            foreach(var tween in tweenList)
            {
                SetTotal(tween);
            }

            if(tweenObject.durationCalc)
            {
                tweenObject.duration = 0;
                foreach(var tween in tweenList)
                {
                    if(tween is DEStweenTime)
                    {
                        if(tweenObject.duration < tween.total)
                        {
                            tweenObject.duration = tween.total;
                        }
                    }
                    else
                    {
                        tweenObject.duration += tween.total;
                    }
                }
            }
            else
            {
                if(tweenObject.durationMin != null && tweenObject.durationMax != null)
                {
                    tweenObject.duration = UnityEngine.Random.Range((float)tweenObject.durationMin, (float)tweenObject.durationMax);
                }
            }

            if(tweenObject.delayMin != null && tweenObject.delayMax != null)
            {
                tweenObject.delay = UnityEngine.Random.Range((float)tweenObject.delayMin, (float)tweenObject.delayMax);
            }
            
            // The repeat multiplier reserves room for every pass in the parent; an endless repeat
            // reserves only one.
            tweenObject.total = tweenObject.delay + tweenObject.duration;
            if(tweenObject.repeat != -1 && tweenObject.repeat > 1)
            {
                tweenObject.total *= tweenObject.repeat;
            }            
        }

        /// <summary>
        /// Maps each node to its window on the main progress, top-down. mainDelay is where the
        /// parent's window starts, and every child except a time entry moves the offset on by its
        /// total. In a 5 second anim, states with totals 2 and 3 get windows 0 to 0.4 and 0.4 to 1.
        /// </summary>
        private void SetNorm(DEStweenBase tweenObject, float mainDelay = 0)
        {
            tweenObject.normDelay = tweenObject.delay / tweenDuration;              
            tweenObject.normStart = tweenObject.normDelay + mainDelay;
            // The end covers one pass only; on a repeat, SetUpdate calls this again with the old
            // end as mainDelay.
            tweenObject.normEnd = ((tweenObject.delay + tweenObject.duration) / tweenDuration) + mainDelay;

            float timeOffset = tweenObject.normStart * tweenDuration;

            var tweenList = (tweenObject is DEStweenAnim) ? tweenSelect : tweenObject.children;

            foreach(var tween in tweenList)
            {
                SetNorm(tween, timeOffset / tweenDuration);       
             
                if(tween is DEStweenState || tween is DEStweenBlend || tween is DEStweenProp)
                {
                    timeOffset += tween.total;
                }
            }
        }

        /// <summary>
        /// Clears the enter and exit flags and event dispatch marks of the node and everything
        /// below it, including each child's blend, so the next pass raises its events again.
        /// </summary>
        private void SetReset(DEStweenBase tweenObject, bool resetCount = true)
        {
            // The anim's own count is left to OnStart, so a repeat from OnEnd keeps it.
            if(resetCount && tweenObject != tweenAnim)
            {
                tweenObject.repeatCount = 0;
            }
            tweenObject.enter = false;            
            tweenObject.exit = false;

            if(tweenObject.time != null && tweenObject.time.Count > 0)
            {
                foreach(var tweenEvent in tweenObject.time)
                {
                    tweenEvent.dispatch = false;
                }
            }

            foreach(var tweenChild in tweenObject.children)
            {
                if(tweenChild.blend != null)
                {
                    SetReset(tweenChild.blend, resetCount);
                }
                SetReset(tweenChild, resetCount);
            }
        }

        /// <summary>
        /// Builds the payload for an event. repeat reports passes completed, and main is the window
        /// start or end when the node sits at an edge, otherwise the current main progress.
        /// </summary>
        private DEStweenData GetData(DEStweenBase tweenObject)
        {
            var result = new DEStweenData();
            if(tweenObject is DEStweenAnim)
            {
                result.type = DEStweenTypes.anim;
            }
            else if(tweenObject is DEStweenState)
            {
                result.type = DEStweenTypes.state;
            }
            else if(tweenObject is DEStweenTime)
            {
                result.type = DEStweenTypes.time;
            }
            else if(tweenObject is DEStweenProp)
            {
                result.type = DEStweenTypes.prop;
            }            
            result.name = tweenObject.name;
            result.index = tweenObject.index;
            
            result.duration = tweenObject.duration;
            result.delay = tweenObject.delay;
            result.repeat = tweenObject.repeatCount;

            result.norm = tweenObject.norm;
            result.time = tweenObject.norm * tweenObject.duration;

            if(tweenObject.norm == 0)
            {
                result.main = tweenObject.normStart;
            }
            else if(tweenObject.norm == 1)
            {
                result.main = tweenObject.normEnd;
            }
            else
            {
                result.main = tweenNorm;
            }
            return result;
        }

        #endregion

        #region DEStween.Method

        /// <summary>
        /// Advances main progress by this frame's time as a share of the anim duration, clamped to
        /// 0..1. On the first frame it returns the start value unchanged, so the tree is evaluated
        /// at its starting point. A 4 second anim on a 0.05 second frame advances by 0.0125.
        /// </summary>
        private float GetDelta()
        {
            return tweenFrames != 0 ? Mathf.Clamp01(tweenNorm + Time.deltaTime / tweenDuration) : tweenNorm;
        }
        
        /// <summary>
        /// Logs a node and, when recursive, its subtree, following the selection from the anim.
        /// </summary>
        private void SetDebug(DEStweenBase tweenObject, bool debugRecursive = false)
        {
            Debug.Log(tweenObject);
            
            if(debugRecursive)
            {
                var tweenList = (tweenObject is DEStweenAnim) ? tweenSelect : tweenObject.children;
                foreach(var tween in tweenList)
                {
                    SetDebug(tween, debugRecursive);
                }
            }
        }

        #endregion
       
        #region DEStween.Event

        /// <summary>
        /// Clears the anim's pass count on a fresh start, but not when OnEnd starts its next pass.
        /// </summary>
        private void OnStart(DESevent eventObject)
        {
            if(!tweenRepeat)
            {
                tweenAnim.repeatCount = 0;
            }
        }
        
        /// <summary>
        /// Decides what follows the end of a run. The anim plays another pass while its repeat
        /// allows. Otherwise, if the last selected state repeats endlessly, that state runs alone
        /// without its blend. Otherwise a pending SetRestart runs.
        /// </summary>
        private void OnEnd(DESevent eventObject)
        {
            tweenAnim.repeatCount++;
            if(tweenAnim.repeat == -1 || tweenAnim.repeat > tweenAnim.repeatCount)
            {                
                tweenRepeat = true;
                SetStart();
                tweenRepeat = false;
            }
            else if(tweenSelect != null && tweenSelect.Count >= 1 && tweenSelect[tweenSelect.Count - 1].repeat == -1)
            {
                // SetUpdate does not repeat at main progress 1, so an endless final state
                // continues here, selected alone by index. SetSelect puts its blend first, and
                // that blend is then removed so it does not play again.
                SetSelect(tweenSelect[tweenSelect.Count - 1].index);
                if(tweenSelect[0] is DEStweenBlend)
                {
                    tweenSelect.RemoveAt(0);
                }
                SetStart();
            }
            else if(tweenRestart)
            {
                tweenRestart = false;
                SetStart();
            }
        }

        #endregion


        #region DEStween.Static

        /// <summary>
        /// Looks up a tween through DESmanager by transform and optional id.
        /// </summary>
        public static DEStween Find(Transform transObject, Enum paramID = null)
        {
            return DESmanager.Find<DEStween>(transObject, paramID);
        }

        public static DEStweenCalcFloat Float()
        {
            return new DEStweenCalcFloat();
        }

        public static DEStweenCalcVector Vector()
        {
            return new DEStweenCalcVector();
        }

        #endregion
    }
}
