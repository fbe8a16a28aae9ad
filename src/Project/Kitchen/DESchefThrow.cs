/*
 * Throws one of a set of sprites: it moves the sprite from a resting spot into the chef's arm and
 * then sends it along a path. Init saves each sprite's resting position and registers a path tween
 * for each one, keyed by its enum value. Init also hooks the parent DESchefAnim's play state so
 * that it fires take at 0.10 and release at 1.00. Each switch to play picks the next sprite from
 * the reordered list. On take the sprite is held by chef_armR, on release its path tween starts,
 * and idle pauses the tween and puts the sprite back where it was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Base;
using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using landaRia.Project.Kitchen;

namespace landaRia.Project.Kitchen
{
    //----------
    public class DESchefThrow : DESfigureAnim
    {
        //--------------------------------------------------
        // SCRIPT
        //--------------------------------------------------

        //########################################
        //#region VARIABLE
        //########################################

        //----------

        Transform chefArm;

        //----------

        List<global::System.Enum> spriteList;
        Transform spriteTrans;
        /// <summary>
        /// Index into spriteList of the sprite in use. It stays -1 until the first play, which
        /// tells the idle branch that there is nothing to restore yet.
        /// </summary>
        int spriteCurrent = -1;

        //##### INNER #####


        //----------

        //#endregion

        //########################################
        //#region INIT
        //########################################

        //----------

        private enum DESchefSprites
        {
            chef_throwA,
            chef_throwB,
            chef_throwC,
            chef_throwD,
            chef_throwE,
            chef_throwF,
            chef_throwG,
            chef_throwH,
            chef_throwI,
            chef_throwJ,
            chef_throwK
        }

        override protected void Init()
        {
            // listeners
            GetStatus().OnStatusEvent += OnStatus;

            // get sprite

            GetSprite().SetEnum<DESchefSprites>().SetHide();

            // get anim

            chefArm = GetParent<DESchefAnim>().GetTrans("chef_armR");

            // Holds every DESchefSprites value. The order it has after DESrandom.List is the order
            // in which sprites are picked on play.
            spriteList = new List<global::System.Enum>();

            foreach (global::System.Enum itemEnum in global::System.Enum.GetValues(typeof(DESchefSprites))) {
                spriteList.Add(itemEnum);
            }

            DESrandom.List(spriteList);

            // Every sprite's tween follows the same DESpath, found under the parent DESchef.
            DESpath thePath = GetParent<DESchef>().GetTrans("# path").GetComponent<DESpath>();

            foreach (global::System.Enum itemEnum in spriteList) {
                var spriteTrans = GetTrans(itemEnum.ToString());
                // The resting position is saved here so that the idle branch can put a thrown
                // sprite back.
                DEScache.Move(DEScacheType.save, spriteTrans);
                // Each tween state is keyed by the sprite's enum value, which is the key that
                // SetSelect uses on release.
                GetTween().SetState(itemEnum).SetTrans(spriteTrans).SetProp(1f).SetListen(DEStweenListen.Path(thePath));
            }

            // mecanim

            GetParent<DESchefAnim>().GetMecanim()
            .SetState(DESchefStatus.play)
            .SetEvent(0.10f, DESchefEvents.take)
            .SetEvent(1.00f, DESchefEvents.release)
            .OnTimeEvent += OnTime;
        }

        //----------

        void OnStatus(DESevent eventObject)
        {
            DESchefStatus currentEnum = GetStatus().GetValue<DESchefStatus>();

            if (currentEnum == DESchefStatus.idle)
            {
                // reset tween

                GetTween().SetPause();

                // hide face

                GetSprite().SetHide();

                // reset sprite

                DEStransform.PositionZ(transform, 4f);

                // Skipped before the first play, when no sprite has been picked and spriteTrans is
                // still unset.
                if (spriteCurrent != -1)
                {
                    // Undoes the sorting order of 6 that was set on take.
                    spriteTrans.GetComponentInChildren<Renderer>().sortingOrder = 1;

                    DEScache.Move(DEScacheType.restore, spriteTrans);
                }
            }
            else if (currentEnum == DESchefStatus.play)
            {
                spriteCurrent++;

                // Wraps after the last sprite. With the eleven values, index 10 steps to 11,
                // resets to 0, and the list goes through DESrandom.List again for the next round.
                if (spriteCurrent >= spriteList.Count)
                {
                    spriteCurrent = 0;

                    DESrandom.List(spriteList);
                }

                spriteTrans = GetTrans(spriteList[spriteCurrent].ToString());

                GetSprite().SetDisplay(new global::System.Enum[] { spriteList[spriteCurrent] });
            }
        }

        //----------

        private enum DESchefEvents
        {
            take,
            release
        }

        void OnTime(DESevent<DESmecanim> eventObject)
        {
            if (eventObject.target.IsValue(DESchefEvents.take))
            {
                // Parenting to the arm makes the sprite follow the arm's animation until release.
                // Its z is then zeroed relative to the arm.
                spriteTrans.parent = chefArm;

                DEStransform.PositionZ(spriteTrans.transform, 0);

                // While the sprite is held, this figure moves from the z of 4 set on idle to 2,
                // and the sprite's sorting order goes up to 6.
                DEStransform.PositionZ(transform, 2f);

                spriteTrans.GetComponentInChildren<Renderer>().sortingOrder = 6;

                // sound

                GetFigure().GetAudio().SetRandom().SetPlay();
            }
            else if (eventObject.target.IsValue(DESchefEvents.release))
            {
                // Returning the sprite to this transform lets the path tween, not the arm, move
                // it. spriteCurrent still points at the sprite chosen on play.
                spriteTrans.parent = transform;

                GetTween().SetSelect(spriteList[spriteCurrent]).SetStart();
            }
        }

        //#endregion

        //----------
    }
}
