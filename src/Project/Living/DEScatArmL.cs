/*
 * Moves the cat's left arm with a tween that has one setup per cat status; the setup is selected
 * and started on each status change. Audio plugin values restart the tween in step01 and drive
 * single strokes in step02. In step02 each stroke's duration follows the MIDI note length, and the
 * direction alternates. Hiding pauses the tween and restores the arm position saved in Init.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living
{
    public class DEScatArmL : DESfigureAnim
    {

        /// <summary>
        /// This starts false, so the first step02 stroke plays forward; it is not reset by status
        /// changes or hide, so the alternation carries on across them.
        /// </summary>
        private bool directionDown = false;
        
        // INIT ....................................................

        protected override void Init()
        {
            GetStatus().OnStatusEvent += OnStatus;
            GetFigure().OnHideEvent   += OnHide;
            
            GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
            
            GetTween()
                .SetTrans("cat_armL")
                .SetState(DEScatStatus.idle).SetProp(0.25f)
                    .SetListen(DEStweenListen.Target(DEStweenValue.move, new UnityEngine.Vector3(-0.1f, 0.1f, 290f), false))
                .SetState(DEScatStatus.step01).SetProp(0.03f).SetListen(DEStweenListen.Change(DEStweenValue.move, new UnityEngine.Vector3(0f, 0f, -5f), new UnityEngine.Vector3(0.05f, 0.12f, 0f)))
                .SetProp(0.3f).SetListen(DEStweenListen.Change(DEStweenValue.move, new UnityEngine.Vector3(0f, 0f, 10f), true))
                    .SetState(DEScatStatus.step02).SetProp(DEStweenNames.move).SetDuration(0.3f).SetListen(DEStweenListen.Change(DEStweenValue.move, new UnityEngine.Vector3(0f, 0f, -20f), new UnityEngine.Vector3(-0.07f, -0.02f, 350f)))
                .SetTrans("cat_bow")
                    .SetListen(DEStweenListen.Change(DEStweenValue.rotZ, 30f, 30f));
            
            DEScache.Move(DEScacheType.save, GetTrans("cat_armL"));
        }
        
        // EVENT ..............................................
        
        private void OnStatus(DESevent eventObject)
        {
            DEScatStatus status = GetStatus().GetValue<DEScatStatus>();
            // The status value is the key that picks the setup registered with SetState for that
            // status.
            GetTween().SetSelect(status).SetStart();
        }
        
        private void OnHide(DESevent eventObject)
        {
            GetTween().SetPause();
            DEScache.Move(DEScacheType.restore, GetTrans("cat_armL"));
        }

        private void OnValue(DESevent<DESplugin> eventObject)
        {
            DEScatStatus status = GetStatus().GetValue<DEScatStatus>();

            // In step01 every plugin value replays the selected step01 setup.
            if(status == DEScatStatus.step01) GetTween().SetStart();
            
            if(status == DEScatStatus.step02) {

                DESpluginMidi midi = eventObject.target as DESpluginMidi;
                // A note length of 0.36 gives a stroke duration of 0.30.
                float length = midi.GetLength() - 0.06f;
                
                GetTween().GetProp(DEStweenNames.move).SetDuration(length).SetReverse(directionDown).SetStart();
                
                directionDown = !directionDown;
            }
        }
    }
}
